/*
 * Signals invalid or incomplete run parameters, such as no medium found.
 */
using System;

namespace DALNETEC_CommandLine
{
    public class ParameterException : Exception
    {
        public ParameterException(string pMessage) : base (pMessage)
        {

        }
    }
}
