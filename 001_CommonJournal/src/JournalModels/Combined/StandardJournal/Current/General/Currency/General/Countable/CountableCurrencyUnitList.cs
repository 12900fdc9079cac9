/*
 * A serializable list of CountableCurrencyUnit items, adding nothing to List.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable
{
    /// <summary>
    /// Serializing the list also needs its items to be serializable.
    /// </summary>
    [System.Serializable]
    public class CountableCurrencyUnitList : List<CountableCurrencyUnit>
    {
    }
}
