/*
 * Command that authenticates a user by user ID and PIN.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate
{
    public class AuthenticateUserCommand : ABaseCommand
    {
        public AuthenticateUserCommand() : base(CommandNames.Authenticate, "Authenticates a user")
        {
            Parameter = new AuthenticateUserParameter();
        }

        public AuthenticateUserCommand(AuthenticateUserCommand pOther) : base(pOther)
        {
            // The source's Parameter must be an AuthenticateUserParameter, because the parameter
            // copy constructor reads its argument without a null check. The result is copied only
            // when one exists.
            Parameter = new AuthenticateUserParameter(pOther.Parameter as AuthenticateUserParameter);
            Result = pOther.Result != null ? new AuthenticateUserResult(pOther.Result as AuthenticateUserResult) : null;
        }
    }
}
