/*
 * Holds a From and an Until time of day; nothing here checks their order.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.General
{
    public class DayTimeSpan
    {
        public TimeSpan From { get; set; }
        public TimeSpan Until { get; set; }
    }
}
