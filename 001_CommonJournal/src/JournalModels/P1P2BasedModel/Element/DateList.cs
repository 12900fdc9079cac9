using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.P1P2BasedModel.Element
{
    /// <summary>
    /// A list of DateTime values. ContainsDay scans it linearly and reports whether any entry falls
    /// on the given year, month and day, ignoring the time of day.
    /// </summary>
    public class DateList : List<DateTime>
    {
        public Boolean ContainsDay(Int32 pYear, Int32 pMonth, Int32 pDay)
        {
            foreach (DateTime date in this)
            {
                if (date.Year == pYear && date.Month == pMonth && date.Day == pDay)
                    return true;
            }
            return false;
        }
    }
}
