/*
 * Firmware-update command view model that only forwards its model to the base constructor.
 */
using CytaNex.Commands.AdditionalCommands.FirmwareUpdate;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.FirmwareUpdate
{
    public class FirmwareUpdateCommandVM : ACommandVM
    {
        public FirmwareUpdateCommandVM(FirmwareUpdateCommand pCommandVM) : base(pCommandVM) { }
        
    }
}
