/*
 * Describes one cash register: id, brand, model, serial number, software brand and version,
 * closing number and base currency code, all as plain settable properties.
 */
using System;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Cashregister
{
    public class CashregisterRow:AIDEADescriptionRow
    {
        public String KASSE_ID {get; set;}//String 20
        public string KASSE_BRAND { get; set; }//String 50
        public string KASSE_MODELL { get; set; }//String 50
        public string KASSE_SERIENNR { get; set; }//String 50
        public string KASSE_SOFTWARE_BRAND { get; set; }//String 50
        public string KASSE_SOFTWARE_VERSION { get; set; }//String 50
        /// <summary>
        /// Z_NR is held as a string here, unlike the numeric Z_NR of most other row types.
        /// </summary>
        public String Z_NR  { get; set; }//int 11
        public CurrencyCode KASSE_BASISWAEHRUNG_CODE { get; set; }//char 3
    }
}
