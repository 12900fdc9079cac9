/*
 * Per-currency payment total row with currency code, amount in that currency, register id and
 * closing number Z_NR; CashPerCurrency.Add creates and accumulates it.
 */
using System;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Cash_per_currency
{
    public class CashPerCurrencyRow:AIDEADescriptionRow
    {
        public CurrencyCode ZAHLART_WAEH { get; set; }//Char 3
        public decimal ZAHLART_BETRAG_WAEH { get; set; }//decimal21,6
        public string Z_KASSE_ID { get; set; }
        public long Z_NR { get; set; }
       
    }
}
