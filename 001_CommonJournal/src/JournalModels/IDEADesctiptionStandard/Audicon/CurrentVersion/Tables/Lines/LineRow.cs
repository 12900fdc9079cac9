using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Lines
{
    /// <summary>
    /// One line position of a transaction. The trailing comments give the column type, length and
    /// NOT NULL rules.
    /// </summary>
    public class LineRow : AIDEADescriptionRow
    {

        public long Z_NR { get; set; }//INT NOT NULL 11 
        public long SEQNUMMER { get; set; }//INT NOT NULL 11 
        public long POS_ZEILE { get; set; }//INT NOT NULL 11 
        public string EXT_NUMMER { get; set; }//STRING 10 ] Modell 2.3 
        public string GUTSCHEIN_NR { get; set; }//STRING 10 
        public string TEXT { get; set; }//STRING 100 
        public string POS_KASSE_ID { get; set; }//STRING 20 
        public string POS_TERMINAL_ID { get; set; }//STRING 20 
        public GVTyp GVTYP { get; set; }//STRING NOT NULL 255 
        public string GVNAME { get; set; }//STRING NOT NULL 255 
        public string INHOUSE { get; set; }//STRING 1 
        public string P_STORNO { get; set; }//STRING 1 
        public int AGENTUR_ID { get; set; }//INT NOT NULL 11 
        public string REFERENZ_KASSE_NR { get; set; }//STRING 20 
        public string REFERENZ_DATUM { get; set; }//STRING 8 
        public string REFERENZ_ZEIT { get; set; }//STRING 6 
        public string REFERENZ_SEQ_NR { get; set; }//STRING 15 
        public string ART_NR { get; set; }//STRING 20 
        public string GTIN { get; set; }//STRING 14 
        public decimal MENGE { get; set; }//DECIMAL 10,3 NOT NULL 
        public long WARENGR_ID { get; set; }//INT 11 
        public string WARENGR { get; set; }//STRING 255 
        public decimal FAKTOR { get; set; }//DECIMAL 5,3 
        public string EINHEIT { get; set; }//STRING 5 
        public decimal STK_BRUTTO { get; set; }//DECIMAL 10,2 
    }
}
