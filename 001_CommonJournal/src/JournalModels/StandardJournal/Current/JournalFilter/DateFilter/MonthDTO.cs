/*
 * Year and month pair that converts to the first or last day of that month.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter
{
    public class MonthDTO
    {
        public MonthDTO(int pYear, int pMonth)
        {
            Year = pYear;
            Month = pMonth;
        }

        public int Year { get; set; }
        public int Month { get; set; }

        /// <summary>
        /// Year 2023, month 2 gives 1 Feb 2023 by default and 28 Feb 2023 with true; both are at
        /// midnight.
        /// </summary>
        public DateTime ToDateTime(bool pLastDayOfMonth = false)
        {
            if (!pLastDayOfMonth)
            {
                return new DateTime(Year, Month, 1);
            }

            return new DateTime(Year, Month, DateTime.DaysInMonth(Year, Month));
        }
    }
}
