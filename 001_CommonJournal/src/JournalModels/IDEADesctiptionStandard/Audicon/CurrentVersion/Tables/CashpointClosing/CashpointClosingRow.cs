using System;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing
{
    /// <summary>
    /// Header of one closing: register, Z number, sequence range, address and payment totals.
    /// </summary>
    public class CashpointClosingRow:AIDEADescriptionRow
    {
        public String Z_KASSE_ID {get; set;}//String 20 Z-NR
        public long Z_NR  {get; set;}//int 11 Z-NR
        public String MODELL_VERSION {get; set;}//String 20 Z-NR
        public String Z_ERSTELLUNG {get; set;}//String 20 Z-NR
        public String ERSTELLUNG_ZEIT {get; set;}//String 20 Z-NR
        public long START_SEQUENZNUMMER {get; set;}//int 11 Z-NR
        public long ENDE_SEQUENZNUMMER {get; set;}//int 11 Z-NR
        public String NAME {get; set;}//String 50 Z-NR
        public String STRASSE {get; set;}//String 50 Z-NR
        public String PLZ {get; set;}//String 6 Z-NR
        public String ORT {get; set;}//String 50 Z-NR
        public CountryCode LAND {get; set;}//char 2 Z-NR
        public String STNR {get; set;}//String 50 Z-NR
        public String USTID {get; set;}//String 20 Z-NR     
        public decimal SUMME_ZAHLUNGEN {get; set;}//decimal21,6  
        public decimal SUMME_BARZAHLUNGEN {get; set;}//decimal21,6 
    }
}
