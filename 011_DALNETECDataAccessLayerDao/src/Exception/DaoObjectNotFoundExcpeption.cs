namespace DALNETEC_DataAccessLayer.Exceptions
{
    using System;

    internal class DaoObjectNotFoundExcpeption : System.Exception
    {
        /// <summary>
        /// Fixed message that does not say which object was missing.
        /// </summary>
        public DaoObjectNotFoundExcpeption()
            : base("DaoObject was not found")
        {
        }
    }
}
