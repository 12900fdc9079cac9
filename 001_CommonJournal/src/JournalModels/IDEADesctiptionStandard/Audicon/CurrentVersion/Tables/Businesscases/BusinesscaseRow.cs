using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Lines;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Businesscases
{
    public class BusinesscaseRow:AIDEADescriptionRow
    {
        public GVTyp GV_TYP { get; set; } //string 255 NOT NULL
        public string GV_NAME { get; set; } //string 255 NOT NULL
        public int AGENTUR_ID { get; set; } //int11
        public string UST_SCHLUESSEL { get; set; }//int10,4 NOT NULL
        public decimal UMS_BRUTTO { get; set; } //decimal10,2 NOT NULL
        public decimal UMS_NETTO { get; set; } //decimal10,2
        public string UST { get; set; } //decimal10,2
        public string Z_KASSE_ID { get; set; } //string 20 NOT NULL
        public long Z_NR { get; set; } //int11 NOT NULL
    }
}
