/*
 * List of currency units that can carry the Currency they belong to; the constructor taking a
 * currency only stores it and adds no units.
 */
using System.Collections.Generic;
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Unit.CurrencyUnitList
{
    [Serializable]
    public class CurrencyUnitList : List<CurrencyUnit>
    {
        public CurrencyUnitList()
            : base()
        { }

        public CurrencyUnitList(Currency pCurrency)
            : base()
        {
            this.Currency = pCurrency;
        }

        public General.Currency Currency { get; set; }
    }
}
