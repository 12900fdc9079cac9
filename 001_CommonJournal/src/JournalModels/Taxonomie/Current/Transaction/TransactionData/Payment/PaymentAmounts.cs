/*
 * PaymentAmount pairs a payment type with a currency code, and PaymentAmounts is a plain list of
 * such pairs.
 */
using Common_Journal.General.ISO;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Payment
{
    public class PaymentAmount
    {
        public PaymentType PaymentType { get; set; }
        public CurrencyCode CurrencyCode { get; set; }
    }
    public class PaymentAmounts : List<PaymentAmount>
    {
        
    }
}
