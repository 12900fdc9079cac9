using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using CsvHelper.Configuration.Attributes;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart.Rows
{
    public class Z_ZahlartRow : ADSFinVKRow
    {
        [Index(4)]
        public string? ZAHLART_NAME { get; set; }

        [Index(3)]
        public string? ZAHLART_TYP { get; set; }

        [Index(5)]
        public string? Z_ZAHLART_BETRAG { get; set; }

        public Z_ZahlartRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }


        /// <summary>
        /// Returns zero for an empty or unparsable amount instead of throwing; a decimal comma or
        /// point is read the same on every machine.
        /// </summary>
        public decimal GetAmountAsDecimal()
        {
            try
            {
                if (!String.IsNullOrEmpty(this.Z_ZAHLART_BETRAG))
                {
                    return Common_Journal.Helper.Converter.ConvertHelper.StringToDecimal3(this.Z_ZAHLART_BETRAG);
                }
            }
            catch (Exception)
            {
                return decimal.Zero;
            }

            return decimal.Zero;
        }
    }
}
