/*
 * Pairs a PaymentType object with an ISO currency code, with no logic.
 */
using Newtonsoft.Json;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Payment
{
    public class PaymentAmount
    {
        public PaymentType PaymentType { get; set; }
        public CurrencyCode CurrencyCode { get; set; }
    }
}
