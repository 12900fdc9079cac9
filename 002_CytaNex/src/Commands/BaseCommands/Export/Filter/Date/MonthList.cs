/*
 * A list of months with lookup by year and month.
 */
using System.Collections.Generic;

namespace CytaNex.Commands.BaseCommands.Export.Filter.Date
{
    public class MonthList : List<MonthDTO>
    {

        public bool ContainsMonth(int pYear, int pMonth)
        {
            return GetMonth(pYear, pMonth) != null;
        }

        /// <summary>
        /// Scans in order, skips null entries and returns the first match, or null if none matches.
        /// Duplicates after the first are never returned, and ContainsMonth relies on that null.
        /// </summary>
        public MonthDTO GetMonth(int pYear, int pMonth)
        {
            foreach(MonthDTO dto in this)
            {
                if (dto == null) { continue; }
                if (dto.Year != pYear) { continue; }
                if (dto.Month != pMonth) { continue; }
                return dto;
            }
            return null;
        }

    }
}
