/*
 * Serializable description of a currency: code, IDs, name, symbol, flags and its cash units.
 */
using System;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Unit.CurrencyUnitList;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General
{
    [Serializable]
    public class Currency
    {
        public Currency()
        {
        }

        /// <summary>
        /// CurrencyUnits is assigned by reference, so both objects share one unit list. Symbol and
        /// CurrencyCodeAsInt are not copied and keep their defaults.
        /// </summary>
        public Currency(Currency pCurrency)
        {
            IsDomestic = pCurrency.IsDomestic;
            IsEnabled = pCurrency.IsEnabled;
            CurrencyCode = pCurrency.CurrencyCode;
            CurrencyID = pCurrency.CurrencyID;

            CurrencyUnits = pCurrency.CurrencyUnits;

            Name = pCurrency.Name;
        }

        public bool IsEnabled { get; set; }
        public CurrencyCode CurrencyCode { get; set; }

        /// <summary>
        /// Set independently of CurrencyCode; no code here derives one from the other.
        /// </summary>
        public int CurrencyCodeAsInt { get; set; }

        public long CurrencyID { get; set; }
        public string Symbol { get; set; }
        public string Name { get; set; }
        public CurrencyUnitList CurrencyUnits { get; set; }
        public bool IsDomestic { get; set; }

        /// <summary>
        /// The parts are joined with no separator, e.g. "Code: X" runs directly into "ID: ".
        /// </summary>
        public override string ToString()
        {
            string output = "";
            output += "Code: " + CurrencyCode;
            output += "ID: " + CurrencyCodeAsInt;
            output += "Name: " + Name;
            return output;
        }
    }
}
