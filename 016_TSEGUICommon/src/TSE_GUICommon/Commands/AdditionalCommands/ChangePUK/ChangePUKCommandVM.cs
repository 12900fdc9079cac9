/*
 * Wraps a ChangePUKCommand in the shared command view model base; the constructor only forwards
 * the command to it.
 */
using CytaNex.Commands.AdditionalCommands.PinPUKChange;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.ChangePUK
{
    public class ChangePUKCommandVM : ACommandVM
    {
        public ChangePUKCommandVM(ChangePUKCommand pCommandVM) : base(pCommandVM)
        {
        }
    }
}
