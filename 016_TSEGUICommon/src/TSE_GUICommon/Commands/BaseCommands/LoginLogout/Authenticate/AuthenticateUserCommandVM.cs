/*
 * Wraps an AuthenticateUserCommand for the view; all behaviour comes from ACommandVM, which
 * receives the command unchanged.
 */
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.BaseCommands.LoginLogout.Authenticate
{
    public class AuthenticateUserCommandVM : ACommandVM
    {
        public AuthenticateUserCommandVM(AuthenticateUserCommand pCommand) : base(pCommand)
        {
            
        }
    }
}
