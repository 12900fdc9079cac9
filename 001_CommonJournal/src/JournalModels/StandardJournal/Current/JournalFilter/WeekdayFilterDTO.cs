/*
 * Filter settings listing the days of the week to select; the list starts null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.JournalFilter
{
    public class WeekdayFilterDTO : AFilterDTO
    {
        // Service/Date / Zeit......................................................................................
        public List<DayOfWeek> Weekdays { get; set; }
    }
}
