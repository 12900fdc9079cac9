/*
 * Holds a year and month pair. Equals matches both fields, returns false for null, and is an
 * overload rather than an override.
 */
using System;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General
{
    [Serializable]
    public class YearMonth
    {
        public int Year { get; set; }
        public int Month { get; set; }

        public bool Equals(YearMonth pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            return pOther.Year == this.Year && pOther.Month == this.Month;
        }
    }
}
