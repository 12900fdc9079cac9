namespace DALNETEC_Core.Exceptions
{
    /// <summary>
    /// The register's memory sharing differs from the one the configuration was made for.
    /// </summary>
    public class MemoryAllocationException : AppException
    {
        public MemoryAllocationException(string pMessage) : base(pMessage)
        {
        }
    }
}
