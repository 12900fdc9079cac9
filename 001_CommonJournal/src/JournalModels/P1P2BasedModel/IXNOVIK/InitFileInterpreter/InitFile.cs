using System;
using Common_Journal.General.Enumerals;
using Helper_Versioning.DataTypes;

namespace Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK.InitFileInterpreter
{
    /// <summary>
    /// Holds the values that ECRInitFileInterpreter parses from the first line of an init file.
    /// ECRModel is set only from the long layout, and ToString returns just the serial.
    /// </summary>
    public class InitFile
    {
        public SoftwareVersionNumber FirmwareVersion { get; set; }
        public  ECRModel ECRModel { get; set; }
        public String Serial;
        public int ECRNumber;
        public String TaxID;
        public int SDCardNumber;
        public String Checksum;
        public KeyboardType KeyboardType { get; set; }

        public override String ToString()
        {
            return Serial;
        }
    }
}
