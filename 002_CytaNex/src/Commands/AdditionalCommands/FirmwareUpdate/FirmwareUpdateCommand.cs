/*
 * Defines the firmware update command and attaches an empty FirmwareUpdateParameter, whose
 * FileInfo the caller sets. The second constructor accepts any ACommand and passes it to the base.
 */
using CytaNex.Commands.General;
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.AdditionalCommands.FirmwareUpdate
{
    public class FirmwareUpdateCommand : AAdditionalCommand
    {
        public FirmwareUpdateCommand()
            : base(CommandNames.FirmwareUpdate, "Updates the firnmware of the TSE")
        {
            Parameter = new FirmwareUpdateParameter();
        }
        public FirmwareUpdateCommand(ACommand pOther)
            :base(pOther)
        {

        }
    }
}
