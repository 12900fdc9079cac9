using Helper_Versioning.DataTypes;

namespace DALNETEC_DataAccessLayer.Helper
{
    /// <summary>
    /// Turns the firmware text of a register's journal (e.g. "30.27", "02.016", "V3.0.1") into a
    /// SoftwareVersionNumber; null when there is none.
    /// </summary>
    public static class FirmwareVersionString2SoftwareVersionConverter
    {
        public static SoftwareVersionNumber Convert(string pFirmware)
        {
            if (string.IsNullOrWhiteSpace(pFirmware))
            {
                return null;
            }
            return new SoftwareVersionNumber(pFirmware.Trim().TrimStart('V', 'v'));
        }
    }
}
