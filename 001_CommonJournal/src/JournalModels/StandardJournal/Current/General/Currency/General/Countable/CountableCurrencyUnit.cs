/*
 * Currency unit with a count, used to total counted cash.
 */
using System;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Unit;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable
{
    [Serializable]
    public class CountableCurrencyUnit : CurrencyUnit
    {
        public CountableCurrencyUnit(CurrencyUnit unit)
            : base(unit)
        {
        }

        public CountableCurrencyUnit()
        {
        }

        public int Count { get; set; }

        /// <summary>
        /// Count 3 with SingleUnitValue 0.50 gives 1.50.
        /// </summary>
        public decimal GetValue()
        {
            return Count * SingleUnitValue;
        }

        public override string ToString()
        {
            string output = "";
            // The same example gives "Name 3*0.50 1.50"; decimals use the current culture's
            // format.
            output += Name + " " + Count + "*" + SingleUnitValue + " " + GetValue();
            return output;
        }
    }
}
