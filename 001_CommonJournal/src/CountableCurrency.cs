/*
 * Currency extended with counting data: building it from a Currency copies the base fields and
 * wraps each of its units in a CountableCurrencyUnit, kept next to expected, counted and general
 * counted totals.
 */
using System . Collections . Generic;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . General . Currency . General . Countable . CountableUnitList;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . General . Currency . General . Unit;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . General . Currency . General . Unit . CurrencyUnitList;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . Currency . General . Countable
{
    [System.Serializable]
    public class CountableCurrency : Currency
    {
        /// <summary>
        /// Needs a non-null currency with a non-null CurrencyUnits list: the base constructor reads
        /// currency's fields, and the loop enumerates CurrencyUnits, which the base took over as
        /// the same list object. That list stays in place, so CurrencyUnits and
        /// CountedCurrencyUnits exist side by side.
        /// </summary>
        public CountableCurrency ( General . Currency currency ) : base ( currency )
        {
            CountedCurrencyUnits = new CountableCurrencyUnitList();
            foreach( CurrencyUnit unit in CurrencyUnits )
            {
                CountableCurrencyUnit newUnit = new CountableCurrencyUnit(unit);
                CountedCurrencyUnits . Add ( newUnit );
            }
        }
        /// <summary>
        /// Leaves CountedCurrencyUnits null and all totals at zero.
        /// </summary>
        public CountableCurrency ( ) { }

        public CountableCurrencyUnitList CountedCurrencyUnits
        {
            get;
            set;
        }

        public decimal ExpectedValue
        {
            get;
            set;
        }

        public decimal CountedValue
        {
            get;
            set;
        }

        public decimal GeneralCountedValue
        {
            get;
            set;
        }

        /// <summary>
        /// True only when CountedValue is non-zero; a count that sums to 0.00 also reports nothing
        /// counted, since decimal equality ignores trailing zeros.
        /// </summary>
        public bool AnytingCounted ( )
        {
            return CountedValue != decimal . Zero;
        }
    }
}
