/*
 * Time-of-day window from From to Until; nothing here checks their order or range.
 */
using System;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General
{
    public class DayTimeSpan
    {
        public TimeSpan From
        {
            get;
            set;
        }
        public TimeSpan Until
        {
            get;
            set;
        }
    }
}
