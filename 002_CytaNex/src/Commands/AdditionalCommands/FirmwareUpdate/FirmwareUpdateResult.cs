/*
 * Reports the firmware version before and after an update as SoftwareVersionNumber values.
 */
using CytaNex.Commands.General.Result;
using Helper_Versioning.DataTypes;

namespace CytaNex.Commands.AdditionalCommands.FirmwareUpdate
{
    public class FirmwareUpdateResult : AResult
    {
        /// <summary>
        /// Assigns both versions from the source after the base copy. A null source throws.
        /// </summary>
        public FirmwareUpdateResult(FirmwareUpdateResult pOther) : base(pOther)
        {
            OldVersion = pOther.OldVersion;
            NewVersion = pOther.NewVersion;
        }

        public FirmwareUpdateResult()
        {
        }

        public SoftwareVersionNumber OldVersion { get; set; }
        public SoftwareVersionNumber NewVersion { get; set; }
    }
}
