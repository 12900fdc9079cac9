using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.ItemAmounts
{
    /// <summary>
    /// Amounts of one line position, grouped by type and tax key.
    /// </summary>
    public class ItemAmountRow:AIDEADescriptionRow
    {
        public string Z_KASSE_ID { get; set; }//; string; "NOT NULL; 20; AGENTUR_ID" 
        public int Z_NR { get; set; }// int "NOT NULL; 11; Z_NR" 
        public int SEQNUMMER { get; set; }// int "NOT NULL; 11; SEQNUMMER" 
        public int POS_ZEILE { get; set; }// int "NOT NULL; 11; POS_ZEILE" 
        public AmountType TYP { get; set; }// int "NOT NULL; 11; FILIAL_ID" 
        public decimal UST_SCHLUESSEL { get; set; }// decimal; "NOT NULL, 10,4; MENGE" 
        public decimal BRUTTO { get; set; }// decimal; "10,2 " 
        public decimal NETTO { get; set; }// decimal; "10,2 " 
        public decimal UST { get; set; }// decimal; "10,2 " 
    }
}
