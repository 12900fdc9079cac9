/*
 * Describes a cash register as a data producer: the base class gets the manufacturer and version,
 * and model, software, keyboard and tax details are set here.
 */
using System;

namespace Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer
{
    public class RegisterInfo : ADataProducerInfo
    {
        public RegisterInfo(string pManufacturer, string pVersion) : base(pManufacturer, pVersion)
        {
        }

        public String CashregisterModel { get; set; }
        public String SoftwareName { get; set; }
        public String KeyboardType { get; set; }
        public String TaxID { get; set; }
        public override String ToString()
        {
            var lToString = "";
            // Null parts concatenate as empty text. SoftwareName, KeyboardType and TaxID are left
            // out of this summary.
            lToString += Manufacturer + " " + CashregisterModel + " V:" + SoftwareVersion + " Serial: " + Serial;
            return lToString;
        }
    }
}
