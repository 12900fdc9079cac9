/*
 * Exposes a RegisterClientResult to the view; all behaviour comes from AResultVM, which receives
 * the model unchanged.
 */
using CytaNex.Commands.AdditionalCommands.RegisterClient;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.AdditionalCommands.RegisterClient
{
    public class RegisterClientCommandResultVM : AResultVM
    {
        public RegisterClientCommandResultVM(RegisterClientResult pModel) : base(pModel) { }
    }
}
