using System.Collections.Generic;
using System.Runtime.Serialization;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.CashamountByCurrency
{
    /// <summary>
    /// This CurrencyAmount is a different class from the one in the Payment namespace.
    /// </summary>
    public class CashAmountsByCurrency : List<CurrencyAmount>
    {
    }

    /// <summary>
    /// Definiert einen Betrag der in einer bestimmten Währung angegeben wird.
    /// </summary>
    public class CurrencyAmount
    {
        /// <summary>
        /// Never read or written.
        /// </summary>
        private string mCurrencyCode;

        /// <summary>
        /// Währung des Betrags
        /// </summary>
        [IgnoreDataMember]
        public CurrencyCode CurrencyCode { get; set; }

        /// <summary>
        /// Währung des Betrags
        /// </summary>
        public string currency_code { get { return CurrencyCode.ToString(); } }

        /// <summary>
        /// Betrag über alle Zahlungsarten in der gleichen Währung
        /// </summary>
        [IgnoreDataMember]
        public decimal Amount { get; set; }

        /// <summary>
        /// Betrag über alle Zahlungsarten in der gleichen Währung
        /// </summary>
        public decimal amount { get { return Amount; } set { Amount = value; } }
    }
}
