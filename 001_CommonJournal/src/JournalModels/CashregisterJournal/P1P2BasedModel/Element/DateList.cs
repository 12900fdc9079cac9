/*
 * A list of DateTime values with helpers that compare dates by day or by month, find the earliest
 * and latest entry, and summarise the set as a newest-first list of distinct months.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter.DateFilter;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element
{
    public class DateList : List<DateTime>
    {
        /// <summary>
        /// Compares only year, month and day, so any time of day on that date matches.
        /// </summary>
        public Boolean ContainsDay(int pYear, int pMonth, int pDay)
        {
            foreach (var date in this)
            {
                if (date.Year == pYear && date.Month == pMonth && date.Day == pDay)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Starts at DateTime.MaxValue, so an empty list, or one holding only DateTime.MinValue
        /// entries while pIgnoreInitValue is set, returns DateTime.MaxValue.
        /// </summary>
        public DateTime GetMinDate(bool pIgnoreInitValue = false)
        {
            var result = DateTime.MaxValue;

            foreach (var date in this)
            {
                if ((date == DateTime.MinValue) && (pIgnoreInitValue)) continue;
                if (date < result)
                {
                    result = date;
                }
            }

            return result;
        }

        public DateTime GetMaxDate(bool pIgnoreInitValue = false)
        {
            // Starts at DateTime.MinValue, so an empty list returns DateTime.MinValue.
            var result = DateTime.MinValue;

            foreach (var date in this)
            {
                if ((date == DateTime.MinValue) && (pIgnoreInitValue)) continue;
                if (date > result)
                {
                    result = date;
                }
            }

            return result;
        }

        public MonthList GetAsMonthList()
        {
            MonthList result = new MonthList();

            foreach (var date in this)
            {
                // Keeps one entry per year and month; for example, three dates spread over two
                // months yield two entries.
                if (!result.ContainsMonth(date.Year, date.Month))
                {
                    MonthDTO month = new MonthDTO(date.Year, date.Month);
                    result.Add(month);
                }
            }

            // Sorts newest first by year, then by month, and copies the result into a fresh
            // MonthList because the LINQ query yields a plain List.
            var sorted = result.OrderByDescending(p => p.Year).ThenByDescending(p => p.Month).ToList();
            result = new MonthList();
            foreach (var month in sorted)
            {
                result.Add(month);
            }

            return result;
        }

        #region Overrides of Object

        public override string ToString()
        {
            // An empty list prints as DateTime.MaxValue - DateTime.MinValue, because both helpers
            // return their start values.
            var minDate = GetMinDate();
            var maxDate = GetMaxDate();
            return minDate + " - " + maxDate;
        }

        #endregion
    }
}
