namespace DALNETEC_DataAccessLayer.Dao.Exception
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
