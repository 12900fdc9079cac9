/*
 * Typed list of countable currency units.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable
{
    [System.Serializable]
    public class CountableCurrencyUnitList : List<CountableCurrencyUnit>
    {
    }
}
