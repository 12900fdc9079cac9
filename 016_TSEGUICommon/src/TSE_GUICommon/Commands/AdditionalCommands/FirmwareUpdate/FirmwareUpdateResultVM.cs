/*
 * Keeps the firmware-update result as given for the view, with no copied fields;
 * ToDataTransferObject returns that same instance, null included.
 */
using CytaNex.Commands.AdditionalCommands.FirmwareUpdate;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.FirmwareUpdate
{
    public class FirmwareUpdateResultVM : AResultVM, IConvertableViewModel<FirmwareUpdateResult>
    {
        public FirmwareUpdateResultVM(FirmwareUpdateResult pModel) : base(pModel)
        {
            SetValues(pModel);
        }
        public FirmwareUpdateResult Model { get; set; }
        public void SetValues(FirmwareUpdateResult pModel)
        {
            // Replaces the stored result outright, so a later call drops the previous one.
            Model = pModel;
        }

        public FirmwareUpdateResult ToDataTransferObject()
        {
            return Model;
        }
    }
}
