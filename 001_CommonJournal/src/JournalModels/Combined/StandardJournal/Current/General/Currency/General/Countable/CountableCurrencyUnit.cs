using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Unit;

using System;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable
{
    /// <summary>
    /// Вариант купюры, которой можно определённое количество посчитать (например купюра в 1 гривну)
    /// </summary>
    [Serializable()]
    public class CountableCurrencyUnit : CurrencyUnit
    {
        /// <summary>
        /// Copies the unit data from an existing CurrencyUnit; Count starts at zero.
        /// </summary>
        public CountableCurrencyUnit(CurrencyUnit unit) : base(unit)
        {
        }

        public CountableCurrencyUnit()
        {
        }

        /// <summary>
        /// Количество купюр
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Найти общую ценность денег, посчитанных в этой купюре
        /// </summary>
        /// <returns></returns>
        public decimal GetValue()
        {
            // Count is int and is widened to decimal, so 3 notes of 50 give 150 with no rounding.
            return this.Count * this.SingleUnitValue;
        }

        public override string ToString()
        {
            string str = "";

            // Builds "Name Count*SingleUnitValue Total", for example "50 3*50 150"; numbers use
            // the current culture format.
            str += this.Name + " " + this.Count.ToString() + "*" + this.SingleUnitValue.ToString() + " " + this.GetValue().ToString();

            return str;
        }
    }
}
