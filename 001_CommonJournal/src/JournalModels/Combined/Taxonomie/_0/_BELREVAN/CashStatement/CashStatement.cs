/*
 * Pairs the payment side and the business cases of one cash statement. Neither property is
 * initialized here, so both are null until set.
 */
using System;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.Payment;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement
{
    [Serializable]
    public class CashStatement
    { 
        public Payment.Payment                  payment             { get; set; }
        public BusinessCases       business_cases      { get; set; }
    }
}
