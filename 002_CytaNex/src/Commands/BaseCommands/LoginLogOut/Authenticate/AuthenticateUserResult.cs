/*
 * Result of an authentication: the outcome as an enum and the number of retries left.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate
{
    public class AuthenticateUserResult : AResult
    {
        public AuthenticateUserResult(AuthenticateUserResult pOtherResult) : base(pOtherResult)
        {
            // A null source leaves AuthResult at its default value and RemainingRetries at 0.
            if (pOtherResult == null)
            {
                return;
            }
            AuthResult = pOtherResult.AuthResult;
            RemainingRetries = pOtherResult.RemainingRetries;
        }

        public AuthenticateUserResult() : base()
        {

        }

        public AuthenticationResultEnum AuthResult
        {
            get;
            set;
        }

        public int RemainingRetries
        {
            get;
            set;
        }
    }
}
