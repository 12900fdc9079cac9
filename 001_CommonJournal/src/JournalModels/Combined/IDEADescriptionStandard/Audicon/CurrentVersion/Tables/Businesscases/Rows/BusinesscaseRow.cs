/*
 * One business-case row of typed columns. GV_NAME, GV_TYP and Z_NR are the key that
 * Businesscases.Add matches on, and UMS_BRUTTO and UMS_NETTO are summed across merged calls.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Lines.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Businesscases.Rows
{
    public class BusinesscaseRow : AIDEADescriptionRow
    {
        /// <summary>
        /// Its public properties are what CsvSerializer writes and what SetPropertyByName can set,
        /// so renaming one changes both the CSV header and the names that resolve.
        /// </summary>
        public BusinesscaseRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }

        /// <summary>
        ///     GV_TYP
        /// </summary>
        public GVTyp GV_TYP { get; set; }

        /// <summary>
        ///     GV_NAME
        /// </summary>
        public string GV_NAME { get; set; }

        /// <summary>
        ///     AGENTUR_ID
        /// </summary>
        public int AGENTUR_ID { get; set; }

        /// <summary>
        ///     UST_SCHLUESSEL
        /// </summary>
        public string UST_SCHLUESSEL { get; set; }

        /// <summary>
        ///     UMS_BRUTTO
        /// </summary>
        public decimal UMS_BRUTTO { get; set; }

        /// <summary>
        ///     UMS_NETTO
        /// </summary>
        public decimal UMS_NETTO { get; set; }

        /// <summary>
        ///     UST
        /// </summary>
        public decimal UST { get; set; }

        /// <summary>
        ///     Z_KASSE_ID
        /// </summary>
        public string Z_KASSE_ID { get; set; }

        /// <summary>
        ///     Z_NR
        /// </summary>
        public long Z_NR { get; set; }
    }
}
