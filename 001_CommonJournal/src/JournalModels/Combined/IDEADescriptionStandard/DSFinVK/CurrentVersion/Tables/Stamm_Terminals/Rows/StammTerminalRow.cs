/*
 * A terminal master row holding identifier, brand, model, serial number and software brand and
 * version, all as text at IndexAttribute positions 3 to 8.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using CsvHelper.Configuration.Attributes;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Terminals.Rows
{
    public class StammTerminalRow : ADSFinVKRow
    {
        [IndexAttribute(3)]
        public string TERMINAL_ID { get; set; }

        [IndexAttribute(4)]
        public string TERMINAL_BRAND { get; set; }

        [IndexAttribute(5)]
        public string TERMINAL_MODELL { get; set; }

        [IndexAttribute(6)]
        public string TERMINAL_SERIENNR { get; set; }

        [IndexAttribute(7)]
        public string TERMINAL_SW_BRAND { get; set; }

        [IndexAttribute(8)]
        public string TERMINAL_SW_VERSION { get; set; }

        public StammTerminalRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }
    }
}
