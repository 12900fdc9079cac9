using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Helper.ByteList;
using CytaNex.UserAuth;
using System;

namespace BribeLix.Helper
{
    /// <summary>
    /// base class that is thrown if an exception occurs during the use of the TSE
    /// </summary>
    public class TSEException : Exception
    {
        /// <summary>
        /// every TSE exception derives from this class, so catching TSEException catches all of
        /// them
        /// </summary>
        public TSEException(String pMsg) : base(pMsg)
        { }
    }

    /// <summary>
    /// thrown when the TSE has been changed
    /// </summary>
    public class TSEChangedException : TSEException
    {
        /// <summary>
        /// the new serial comes first and the expected one second, the reverse of the property
        /// order, so swapped arguments still compile and report the serials the wrong way round
        /// </summary>
        public TSEChangedException(ByteList pNew, ByteList pExpected) : base("the TSE has changed")
        {
            ExpectedSerial = pExpected;
            ActualSerial = pNew;
        }

        public ByteList ExpectedSerial
        { get; set; }

        public ByteList ActualSerial
        { get; set; }
    }

    /// <summary>
    /// thrown when the authentication of a user was not succesfull
    /// </summary>
    public class TSEAuthenticationException : TSEException
    {
        /// <summary>
        /// the message names only the failed user; the retry count and result are kept only in the
        /// properties, so handlers must read those
        /// </summary>
        public TSEAuthenticationException(TSEUserType pFailedUser, int pNumberRetries, AuthenticationResultEnum pResultResult) : base("user could not been authenticated: " + pFailedUser.ToString())
        {
            FailedUser = pFailedUser;
            NumberRetries = pNumberRetries;
            AuthResult = pResultResult;
        }


        /// <summary>
        /// the result of the authentication process
        /// </summary>
        public AuthenticationResultEnum AuthResult
        { get; set; }

        /// <summary>
        /// the user which could not been authenticated
        /// </summary>
        public TSEUserType FailedUser
        { get; set; }

        /// <summary>
        /// the number of retries of the authentication of a not authenticated user
        /// </summary>
        public int NumberRetries
        { get; set; }
    }

    /// <summary>
    /// a general exception that has no further information
    /// </summary>
    public class GeneralTSEException : TSEException
    {
        public GeneralTSEException(String pMsg) : base(pMsg)
        { }
    }


    /// <summary>
    /// thrown when the TSE answers a call with an unexpcected response
    /// </summary>
    public class TSEUnexpectedResponseException : TSEException
    {
        public TSEUnexpectedResponseException(string pMsg) : base(pMsg)
        {

        }
    }


}
