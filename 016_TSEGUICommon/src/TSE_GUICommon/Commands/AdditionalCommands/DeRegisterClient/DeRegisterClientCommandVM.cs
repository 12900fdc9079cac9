/*
 * Wraps a DeRegisterClientCommand in the shared command view model base without adding any
 * behavior.
 */
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.DeRegisterClient
{
    public class DeRegisterClientCommandVM : ACommandVM
    {
        public DeRegisterClientCommandVM(DeRegisterClientCommand pCommandVM) : base(pCommandVM)
        {
        }
    }
}
