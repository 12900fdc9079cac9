namespace DALNETEC_Core.Exceptions
{
    /// <summary>
    /// An error of the application whose message can be shown to the user as it is.
    /// </summary>
    public class AppException : System.Exception
    {
        public AppException(string pMessage, System.Exception pInner = null) : base(pMessage, pInner)
        {
        }
    }
}
