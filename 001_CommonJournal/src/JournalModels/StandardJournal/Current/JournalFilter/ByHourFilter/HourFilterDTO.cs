/*
 * Filter settings holding a list of time-of-day spans, which stays null until assigned.
 */
using System.Collections.Generic;

using Common_Journal.JournalModels.StandardJournal.Current.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.ByHourFilter
{
    public class HourFilterDTO : AFilterDTO
    {
        public List<DayTimeSpan> Spans { get; set; }
    }
}
