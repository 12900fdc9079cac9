using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable
{
    /// <summary>
    /// Заключение денег, посчётсных в несеских валютах
    /// </summary>
    [Serializable()]
    public class CountableCurrencyList : List<CountableCurrency>
    {
        /// <summary>
        /// Подсчётано ли есть деньги
        /// </summary>
        /// <returns></returns>
        public bool AnythingIsCounted()
        {
            // An empty list returns false, so nothing counted and no currencies look the same
            // here.
            foreach (CountableCurrency item in this)
            {
                if (item.AnytingCounted())
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Найти денег во всех подсчётаных валютах
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalCashSum()
        {
            // Summing uses decimal and starts at zero, so an empty list gives a total of 0.
            decimal sum = 0;

            foreach (var item in this)
            {
                // ExpectedValue is added as each currency reports it, with no check that anything
                // was counted.
                sum += item.ExpectedValue;
            }

            return sum;
        }
    }
}
