/*
 * Serializable cash statement combining the payment data with the list of business cases; both are
 * plain settable properties that start as null.
 */
using System;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment;

namespace Common_Journal.JournalModels.Taxonomie.Current.CashStatement
{
    [Serializable]
    public class CashStatement
    {
        public Payment.Payment payment { get; set; }

        public BusinessCases business_cases { get; set; }
    }
}
