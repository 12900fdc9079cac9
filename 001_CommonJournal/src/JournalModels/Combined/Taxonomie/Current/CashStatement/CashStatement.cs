using System;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement
{
    /// <summary>
    /// Kassenabschluss im Taxonomie V1.0 Format
    /// </summary>
    [Serializable]
    public class CashStatement
    {
        /// <summary>
        /// Alle Zahlungsarten
        /// </summary>
        public Payment.Payment payment { get; set; }

        /// <summary>
        /// Alle Geschäftsvorfälle
        /// </summary>
        public BusinessCases business_cases { get; set; }
    }
}
