/*
 * Serializable cash-statement section pairing the payment totals with the list of business cases.
 */
using System;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.Payment;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement
{
    [Serializable]
    public class CashStatement
    {
        public Payment.Payment payment { get; set; }
        public BusinessCase.BusinessCases business_cases { get; set; }
    }
}
