/*
 * Cash amount in another currency, exposing CurrencyCode as the get-only currency_code text.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment
{
    /// <summary>
    /// This class indicates cash in a different currency
    /// </summary>
    public class CurrencyAmount
    {
        /// <summary>
        /// DefaultValue is only metadata: a new instance still holds the enum's zero value, which
        /// is EUR only if EUR is that value.
        /// </summary>
        [IgnoreDataMember]
        [DefaultValue(CurrencyCode.EUR)]
        public CurrencyCode CurrencyCode { get; set; }

        public string currency_code
        {
            get
            {
                return CurrencyCode.ToString();
            }

        }

        [DefaultValue(0)]
        public decimal amount { get; set; }
    }
}
