/*
 * Tax amounts of one transaction position, keyed by Z_KASSE_ID, Z_NR, SEQNUMMER and POS_ZEILE,
 * with an integer tax key and gross, net and tax amounts.
 */
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.LinesVat
{
    public class LinesVatRow:AIDEADescriptionRow
    {
        public long SEQNUMMER { get; set; }
        public int POS_ZEILE { get; set; }
        public int UST_SCHLUESSEL { get; set; }
        public decimal BRUTTO { get; set; }
        public decimal NETTO { get; set; }
        public decimal UST { get; set; }
        public string Z_KASSE_ID { get; set; }
        public int Z_NR { get; set; }

    }
}
