/*
 * Wraps an UnblockUserCommand for the view; this class only forwards the command to ACommandVM.
 */
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.BaseCommands.LoginLogout.UnblockUser
{
    public class UnblockUserCommandVM : ACommandVM
    {
        public UnblockUserCommandVM(UnblockUserCommand pCommand) : base(pCommand)
        {

        }
    }
}
