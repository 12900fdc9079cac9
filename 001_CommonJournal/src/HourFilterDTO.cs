/*
 * Filter by time of day: a list of DayTimeSpan windows plus the inherited IsActive switch; Spans
 * starts null.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . JournalFilter . ByHourFilter
{
    public class HourFilterDTO : AFilterDTO
    {
        public List<DayTimeSpan> Spans
        {
            get;
            set;
        }
    }
}
