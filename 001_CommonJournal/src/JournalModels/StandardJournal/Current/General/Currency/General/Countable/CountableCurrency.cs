/*
 * Currency whose units are wrapped for cash counting, together with expected and counted totals.
 */
using System;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Unit.CurrencyUnitList;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable
{
    [Serializable]
    public class CountableCurrency : Currency
    {
        /// <summary>
        /// Copies the currency, then wraps each of its CurrencyUnits in a CountableCurrencyUnit
        /// whose Count starts at zero. currency.CurrencyUnits must not be null, because the loop
        /// walks it; the base constructor shares that list with the source.
        /// </summary>
        public CountableCurrency(Currency currency)
            : base(currency)
        {
            CountedCurrencyUnits = new CountableCurrencyUnitList();

            foreach (var unit in CurrencyUnits)
            {
                CountableCurrencyUnit cu = new CountableCurrencyUnit(unit);

                CountedCurrencyUnits.Add(cu);
            }
        }

        /// <summary>
        /// Leaves CountedCurrencyUnits null.
        /// </summary>
        public CountableCurrency()
        {
        }

        public CountableCurrencyUnitList CountedCurrencyUnits { get; set; }

        public decimal ExpectedValue { get; set; }

        public decimal CountedValue { get; set; }
        public decimal GeneralCountedValue { get; set; }
        /// <summary>
        /// True for any non-zero CountedValue, negative values included; the unit counts are not
        /// consulted.
        /// </summary>
        public bool AnytingCounted()
        {
            return CountedValue != 0;
        }
    }
}
