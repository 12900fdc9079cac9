/*
 * Wraps a ChangePINCommand in the shared command view model base and adds no behavior of its own.
 */
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.ChangePIN
{
    public class ChangePINCommandVM : ACommandVM
    {
        public ChangePINCommandVM(ChangePINCommand pCommandVM) : base(pCommandVM)
        {

        }
    }
}
