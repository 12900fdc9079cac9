/*
 * Names the firmware file through a FileInfo.
 */
using CytaNex.Commands.General.Para;
using System.IO;

namespace CytaNex.Commands.AdditionalCommands.FirmwareUpdate
{
    public class FirmwareUpdateParameter : AParameter
    {
        public FirmwareUpdateParameter(FirmwareUpdateParameter pOther)
        {
            if(pOther == null) { return; }
            // A null source leaves FileInfo null. Otherwise the same FileInfo object is shared,
            // not duplicated.
            this.FileInfo = pOther.FileInfo;
        }
        public FirmwareUpdateParameter()
        {

        }
        public FileInfo FileInfo { get; set; }
    }
}
