/*
 * Keeps distinct year-month entries gathered from dates and turns them into one TimeRange.
 * AddDateList and AddDate go through ContainsMonth, which scans linearly with GetMonth, and add a
 * month only when it is missing; GetAsTimeRange then takes the earliest and latest entry through
 * GetStartDate and GetEndDate. Items added directly through List.Add bypass the duplicate check.
 */
using System;
using System . Collections . Generic;
using System . Linq;
using System . Text;
using System . Threading . Tasks;
using Common_Journal . General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . JournalFilter . DateFilter
{
    public class MonthList : List<MonthDTO>
    {
        public bool ContainsMonth ( int pYear , int pMonth )
        {
            return GetMonth ( pYear, pMonth ) != null;
        }
        /// <summary>
        /// Linear scan skipping null entries; returns the first match or null.
        /// </summary>
        public MonthDTO GetMonth(int pYear , int pMonth )
        {
            foreach(MonthDTO month in this )
            {
                if( month != null )
                {
                    if(month.Year == pYear && month.Month == pMonth )
                    {
                        return month;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Spans midnight on day 1 of the earliest month to 23:59:59 on the last day of the latest,
        /// with no milliseconds, so a moment later in that last second falls outside. Months in
        /// between are covered even if not listed: entries for March and May of one year give the
        /// first of March at 00:00:00 through the 31st of May at 23:59:59. An empty list returns
        /// null.
        /// </summary>
        public TimeRange GetAsTimeRange ()
        {
            TimeRange retTimeRange = new TimeRange ( );
            if(this.Count < 1 )
            {
                return null;
            }
            DateTime end = GetEndDate ( );
            int daysinMonth = DateTime . DaysInMonth ( end . Year , end . Month );
            retTimeRange . End = new DateTime ( end . Year , end . Month , daysinMonth ,23 , 59 ,59 );

            DateTime start = GetStartDate ( );
            retTimeRange . Start = new DateTime ( start . Year , start . Month , start .Day , 0 , 0 , 0 );

            return retTimeRange;
        }

        /// <summary>
        /// Null entries are skipped; if every entry is null this stays DateTime.MaxValue, and
        /// GetEndDate likewise stays DateTime.MinValue.
        /// </summary>
        private DateTime GetStartDate()
        {
            DateTime minDateTime = DateTime.MaxValue;


            foreach(MonthDTO month in this)
            {
                if(month != null)
                {
                    DateTime convDateTime = month.ToDateTime();
                    if(convDateTime < minDateTime)
                    {
                        minDateTime = convDateTime;
                    }
                }
            }
            return minDateTime;

        }

        private DateTime GetEndDate()
        {
            DateTime maxDateTime = DateTime.MinValue;


            foreach (MonthDTO month in this)
            {
                if (month != null)
                {
                    DateTime convDateTime = month.ToDateTime();
                    if (convDateTime > maxDateTime)
                    {
                        maxDateTime = convDateTime;
                    }
                }
            }
            return maxDateTime;
        }

        /// <summary>
        /// A null list is ignored.
        /// </summary>
        public void AddDateList ( DateList pDates )
        {
            if(pDates != null )
            {
                foreach(DateTime dt in pDates )
                {
                    AddDate ( dt );
                }
            }
        }
        
        /// <summary>
        /// Only year and month count, so the day and time of pDate are dropped; a second date in
        /// the same month adds nothing.
        /// </summary>
        public void AddDate ( DateTime pDate )
        {
            if(!this . ContainsMonth(pDate.Year , pDate.Month ) )
            {
                AddMonth ( pDate.Year, pDate.Month );
            }
        }

        private void AddMonth ( int pDateYear , int pDateMonth )
        {
            MonthDTO newMonth = new MonthDTO ( pDateYear, pDateMonth );
            this . Add ( newMonth );
        }
    }
}
