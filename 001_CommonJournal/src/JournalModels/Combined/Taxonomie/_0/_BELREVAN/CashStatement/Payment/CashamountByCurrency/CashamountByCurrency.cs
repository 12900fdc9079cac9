using System.Collections.Generic;
using System.Runtime.Serialization;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.Payment.CashamountByCurrency
{
    /// <summary>
    /// A separate CurrencyAmount type; it is not the same class as Payment.CurrencyAmount.
    /// </summary>
    public class CashAmountsByCurrency : List<CurrencyAmount>
    {


    }

    public class CurrencyAmount
    {
        private string mCurrencyCode; 
        [IgnoreDataMember]
        public  CurrencyCode CurrencyCode { get; set; }
        public string currency_code => CurrencyCode.ToString();
        public decimal amount { get; set; }
    }

}
