/*
 * Wraps a LogoutCommand for the view, passing it unchanged to ACommandVM, which supplies all
 * behaviour.
 */
using TSE_GUICommon.Commands.General;
using CytaNex.Commands.BaseCommands.LoginLogOut.Logout;

namespace TSE_GUICommon.Commands.BaseCommands.LoginLogout.Logout
{
    public class LogoutCommandVM : ACommandVM
    {
        public LogoutCommandVM(LogoutCommand pCommand) : base(pCommand)
        {
        }
    }
}
