/*
 * A row of the agencies table. It holds the agency's identity, address and tax numbers as text at
 * IndexAttribute positions 3 to 10, with the country as a CountryCode instead of text.
 */
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using CsvHelper.Configuration.Attributes;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Agenturen.Rows
{
    public class AgenturRow : ADSFinVKRow
    {
        [IndexAttribute(3)]
        public string AGENTUR_ID { get; set; }

        [IndexAttribute(4)]
        public string AGENTUR_NAME { get; set; }

        [IndexAttribute(5)]
        public string AGENTUR_STRASSE { get; set; }

        [IndexAttribute(6)]
        public string AGENTUR_PLZ { get; set; }

        [IndexAttribute(7)]
        public string AGENTUR_ORT { get; set; }

        /// <summary>
        /// The only non-string column, so its CSV text depends on how CountryCode converts to and
        /// from text.
        /// </summary>
        [IndexAttribute(8)]
        public CountryCode AGENTUR_LAND { get; set; }

        [IndexAttribute(9)]
        public string AGENTUR_STNR { get; set; }

        [IndexAttribute(10)]
        public string AGENTUR_USTID { get; set; }

        public AgenturRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }
    }
}
