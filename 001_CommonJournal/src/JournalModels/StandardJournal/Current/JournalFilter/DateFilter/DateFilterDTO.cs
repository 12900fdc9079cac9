/*
 * Date range filters; MonthFilterDTO adds fields for a selected year and month.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter.DateFilter
{
    public class DateFilterDTO : AFilterDTO
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }

        /// <summary>
        /// Year 2024, month 2 gives 1 Feb to 29 Feb, both at midnight; an invalid month throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SelectCompleteMonth(int pYear, int pMonth)
        {
            DateFrom = new DateTime(pYear, pMonth, 1);
            DateTo = new DateTime(pYear, pMonth, DateTime.DaysInMonth(pYear, pMonth));
        }
    }



    public class MonthFilterDTO : DateFilterDTO
    {
        public int SelectedYear { get; set; }
        public int SelectedMonth { get; set; }

        /// <summary>
        /// Sets the same range as SelectCompleteMonth; SelectedYear and SelectedMonth are not
        /// changed here.
        /// </summary>
        public void SelectMonth(int pYear, int pMonth)
        {
            DateFrom = new DateTime(pYear, pMonth, 1);
            DateTo = new DateTime(pYear, pMonth, DateTime.DaysInMonth(pYear, pMonth));
        }
    }

}
