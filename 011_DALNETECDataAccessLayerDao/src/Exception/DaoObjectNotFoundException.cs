/*
 * Signals that a requested DAO object was not found; the type is visible only inside this
 * assembly.
 */
namespace DALNETEC_DataAccessLayer.Exceptions
{
    using System;

    internal class DaoObjectNotFoundException : System.Exception
    {
        public DaoObjectNotFoundException()
            : base("DaoObject was not found")
        {
        }
    }
}
