/*
 * Cash amount in one currency. DataContract serializers skip the CurrencyCode enum, which is
 * exposed instead as the get-only currency_code text from its ToString.
 */
using Common_Journal.General.ISO;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.CashamountByCurrency
{
    /// <summary>
    /// This class is for the payment in different currencies
    /// </summary>

    public class CurrencyAmount
    {
        [IgnoreDataMember]
        public CurrencyCode CurrencyCode { get; set; }

        public string currency_code
        {
            get
            {
                return CurrencyCode.ToString();
            }
        }

        public decimal amount { get; set; }
    }
}
