/*
 * Wraps a PIN-change result for the view, copying RemainingRetries once at construction, so later
 * changes to the model are not reflected.
 */
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.AdditionalCommands.ChangePIN
{
    public class ChangePinResultVM : AResultVM
    {

        public ChangePinResultVM(ChangePINResult pModel) : base(pModel)
        {
            this.RemainingRetries = pModel.RemainingRetries;
        }

        public int RemainingRetries { get; set; }
    }
}
