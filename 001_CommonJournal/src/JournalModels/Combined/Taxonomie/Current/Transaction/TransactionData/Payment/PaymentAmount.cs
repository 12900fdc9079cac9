/*
 * Pairs a payment type with a currency code; PaymentAmounts is a plain list of these pairs.
 */
using Common_Journal.General.ISO;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Payment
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
