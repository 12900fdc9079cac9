/*
 * A register master row holding brand, model, serial number, software brand and version, base
 * currency code and KEINE_UST_ZUORDNUNG, all as text at IndexAttribute positions 3 to 9.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using CsvHelper.Configuration.Attributes;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen.Rows
{
    public class StammKassenRow : ADSFinVKRow
    {
        [IndexAttribute(3)]
        public string KASSE_BRAND { get; set; }

        [IndexAttribute(4)]
        public string KASSE_MODELL { get; set; }

        [IndexAttribute(5)]
        public string KASSE_SERIENNR { get; set; }

        [IndexAttribute(6)]
        public string KASSE_SW_BRAND { get; set; }

        [IndexAttribute(7)]
        public string KASSE_SW_VERSION { get; set; }

        [IndexAttribute(8)]
        public string KASSE_BASISWAEH_CODE { get; set; }
        [IndexAttribute(9)]
        public string KEINE_UST_ZUORDNUNG { get; set; }

        public StammKassenRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }
    }
}
