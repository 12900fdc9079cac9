using System;

namespace DALNETEC_ComWrapper.Exception
{
    /// <summary>
    /// Exception that may occure during communication with ECR.
    /// </summary>
    public class ComException : System.Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pMessage">Error message.</param>
        /// <param name="pExitCodeAsHex">Exit code as hex string.</param>
        public ComException(string pMessage, string pExitCodeAsHex) : base(pMessage)
        {
            // Keeps the exit code as the hex string it was given, with no parsing.
            ErrorCode = pExitCodeAsHex;
        }

        /// <summary>
        /// The last received error code from ECR.
        /// </summary>
        public string ErrorCode { get; set; }
        
    }
}
