/*
 * Wraps a LogoutResult for the view; AResultVM handles everything and no fields are added.
 */
using TSE_GUICommon.Commands.General.Response;
using CytaNex.Commands.BaseCommands.LoginLogOut.Logout;

namespace TSE_GUICommon.Commands.BaseCommands.LoginLogout.Logout
{
    public class LogoutResultVM : AResultVM
    {
        public LogoutResultVM(LogoutResult pModel) : base(pModel)
        {

        }
    }
}
