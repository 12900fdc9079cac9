/*
 * Keeps only export entries whose header modification time lies between StartDate and EndDate,
 * with both bounds inclusive.
 */
using CytaNex.Helper.TarContainer;
using System;

namespace CytaNex.Commands.BaseCommands.Export.Filter.Date
{
    public class DateFilter : AExportFilter
    {
        public DateFilter(DateFilter pOtherDateFilter)
        {
            if (pOtherDateFilter == null) { return; }
            this.StartDate = pOtherDateFilter.StartDate;
            this.EndDate = pOtherDateFilter.EndDate;
        }
        public DateFilter() 
        {
            
        }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// A null entry or an entry without a header is kept, not filtered out. With the defaults,
        /// both bounds are DateTime.MinValue, so nearly every entry is dropped. An EndDate at
        /// midnight drops later times on that same day.
        /// </summary>
        public override bool IsFilteredOut(TarContainerFile pCurrent)
        {
            if (pCurrent == null) { return false; }

            if (pCurrent.Header == null) { return false; }

            DateTime date = pCurrent.Header.ModTime;
            if (date <= EndDate && date >= StartDate)
            {
                return false;
            }

            return true; 
        }
    }
}
