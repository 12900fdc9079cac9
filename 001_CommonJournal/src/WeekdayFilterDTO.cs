/*
 * Filter by day of week, holding the selected DayOfWeek values plus the inherited IsActive switch.
 */
using System;
using System . Collections . Generic;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . JournalFilter
{
    public class WeekdayFilterDTO : AFilterDTO
    {
        public List<DayOfWeek> Weekdays
        {
            get;
            set;
        }
    }
}
