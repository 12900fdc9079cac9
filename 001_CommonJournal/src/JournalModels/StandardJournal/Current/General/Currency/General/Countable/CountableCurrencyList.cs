/*
 * List of countable currencies with checks and totals across all of them.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable
{
    [Serializable]
    public class CountableCurrencyList : List<CountableCurrency>
    {
        /// <summary>
        /// Stops at the first currency with a non-zero CountedValue; an empty list gives false.
        /// </summary>
        public bool AnythingIsCounted()
        {
            foreach (CountableCurrency currency in this)
            {
                if (currency.AnytingCounted())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sums ExpectedValue, not the counted values; an empty list gives 0.
        /// </summary>
        public decimal GetTotalCashSum()
        {
            decimal result = 0;

            foreach (var counableCurrency in this)
            {
                result += counableCurrency.ExpectedValue;
            }

            return result;
        }
    }
}
