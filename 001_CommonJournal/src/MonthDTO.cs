/*
 * Year and month pair that converts to the first or last calendar day of that month.
 */
using System;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . JournalFilter . DateFilter
{
    public class MonthDTO
    {
        public MonthDTO ( int pYear , int pMonth )
        {
            Year = pYear;
            Month = pMonth;
        }
        public MonthDTO ( DateTime pDates ) : this ( pDates . Year , pDates . Month )
        { }
        public int Year
        {
            get;
            set;
        }
        public int Month
        {
            get;
            set;
        }
        /// <summary>
        /// Returns midnight of day 1, or of the month's last day when asked; for a February in a
        /// leap year that is the 29th. A month outside 1 to 12 throws ArgumentOutOfRangeException.
        /// </summary>
        public DateTime ToDateTime ( bool pLastDayOfMonth = false )
        {
            if(pLastDayOfMonth)
            {
                return new DateTime ( Year, Month , DateTime . DaysInMonth ( Year , Month ) );
            }
            return new DateTime ( Year , Month , 1 );
        }

        public override string ToString ( )
        {
            // Month is not zero-padded, so March prints as "... / 3".
            return this . Year . ToString ( ) + " / " + this . Month . ToString ( );
        }
    }
}
