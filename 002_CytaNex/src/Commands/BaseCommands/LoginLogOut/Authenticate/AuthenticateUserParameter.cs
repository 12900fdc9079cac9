/*
 * Carries the user ID and the PIN for authentication as plain strings.
 */
using CytaNex.Commands.General.Para;

namespace CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate
{
    public class AuthenticateUserParameter : AParameter
    {
        /// <summary>
        /// The source must not be null; both strings are taken over.
        /// </summary>
        public AuthenticateUserParameter(AuthenticateUserParameter pOtherParameter)
        {
            UserID = pOtherParameter.UserID;
            Pin = pOtherParameter.Pin;
        }

        public AuthenticateUserParameter() : base()
        {
        }

        public string UserID
        {
            get;
            set;
        }

        public string Pin
        {
            get;
            set;
        }
    }
}
