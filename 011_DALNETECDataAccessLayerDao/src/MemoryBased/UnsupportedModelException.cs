/*
 * Defines an exception that carries only a message and passes it to the base exception.
 */
using System;

namespace DALNETEC_DataAccessLayer.Dao.MemoryBased
{
    public class UnsupportedModelException : System.Exception
    {
        public UnsupportedModelException(string pMessage) : base(pMessage) { }
    }
}
