/*
 * A currency that refers to a base currency, with a Factor and an amount in the foreign currency;
 * base properties come from Currency.
 */
using System;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.Currency
{
    [Serializable]
    public class ForeignCurrency : Currency.General.Currency
    {
        public ForeignCurrency()
        {
        }

        /// <summary>
        /// Code starts as Unknown, and Factor and AmountForeignCurrency stay zero until set.
        /// </summary>
        public ForeignCurrency(Currency.General.Currency pBaseCurrency)
        {
            BaseCurrency = pBaseCurrency;
            CurrencyCode = CurrencyCode.Unknown;
        }


        /// <summary>
        /// The base constructor copies the shared Currency fields first; BaseCurrency is then the
        /// same object as in pOther.
        /// </summary>
        public ForeignCurrency(ForeignCurrency pOther)
            : base(pOther)
        {
            BaseCurrency = pOther.BaseCurrency;
            Factor = pOther.Factor;
            AmountForeignCurrency = pOther.AmountForeignCurrency;
            CurrencyCode = pOther.CurrencyCode;
        }

        public Currency.General.Currency BaseCurrency { get; set; }
        public decimal Factor { get; set; }
        public decimal AmountForeignCurrency { get; set; }
    }
}
