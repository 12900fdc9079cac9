/*
 * Groups the firmware version, hardware version and form factor of a TSE, with a multi-line text
 * dump and a field-by-field comparison.
 */
using Helper_Versioning.DataTypes;

namespace BribeLix.FileInterpreter.WormInfo.Data
{
    public class SwissbitVersion
    {
        /// <summary>
        /// the firmware version number
        /// </summary>
        public SoftwareVersionNumber Firmware { get; set; }

        /// <summary>
        /// the hardware version number
        /// </summary>
        public SoftwareVersionNumber Hardware { get; set; }

        /// <summary>
        /// defines the formfactor of the currenlty active swissbit tse
        /// </summary>
        public BribelixFormFactor FormFactor { get; set; }



        public override string ToString()
        {
            var ret = "";
            ret += $"HW-V: {Hardware}\n";
            ret += $"FW-V: {Firmware}\n";
            ret += $"FFac: {FormFactor.ToString()}\n";
            return ret;
        }

        /// <summary>
        /// Returns true only when firmware, hardware and form factor all match. pVersion,
        /// this.Firmware and this.Hardware must be non-null, or a NullReferenceException is thrown.
        /// This overload does not override object.Equals(object), so calls through that still
        /// compare references.
        /// </summary>
        public bool Equals(SwissbitVersion pVersion)
        {
            if (this.Firmware.Equals(pVersion.Firmware))
            {
                if (this.Hardware.Equals(pVersion.Hardware))
                {
                    if (this.FormFactor == pVersion.FormFactor)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public SwissbitVersion()
        {
        }
    }
}
