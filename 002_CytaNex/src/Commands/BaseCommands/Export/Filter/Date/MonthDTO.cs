using System;

namespace CytaNex.Commands.BaseCommands.Export.Filter.Date
{
    public class MonthDTO
    {
        public MonthDTO(int pYear, int pMonth)
        {
            Year = pYear;
            Month = pMonth;
        }

        public int Year { get; set; }
        public int Month { get; set; }

        /// <summary>
        /// gibt ein DateTime zurück
        /// </summary>
        /// <param name="pLastDayOfMonth">wahr oder falsch, ob der erste oder letzte Tag des Monats verwendet werden soll</param>
        /// <returns></returns>
        public DateTime ToDateTime(bool pLastDayOfMonth = false)
        {
            if (pLastDayOfMonth)
            {
                // Example: Year 2024, Month 2 gives day 29, at midnight, so the rest of that day
                // lies after the returned value.
                int daysInMonth = DateTime.DaysInMonth(Year, Month);
                return new DateTime(Year, Month, daysInMonth);
            }
            return new DateTime(Year, Month, 1);
        }
    }
}
