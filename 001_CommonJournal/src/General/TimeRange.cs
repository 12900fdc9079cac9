/*
 * A start and end DateTime pair that can be set to a full month, widened date by date, tested for
 * inclusive containment and shown as dates or years. DateTime.MinValue in either bound means
 * unset.
 */
using System;

namespace Common_Journal.General
{
    public class TimeRange
    {
        public TimeRange(TimeRange pParaTimeRange)
        {
            // A null source leaves both bounds at DateTime.MinValue.
            if (pParaTimeRange == null)
            {
                return;
            }

            Start = pParaTimeRange.Start;
            End = pParaTimeRange.End;
        }

        public TimeRange()
        {

        }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }

        public override string ToString()
        {
            return "" + Start.ToString("d") + "-" + End.ToString("d");
        }

        public void SelectCompleteMonth(int pYear, int pMonth)
        {
            Start = new DateTime(pYear, pMonth, 1);
            // End is the last second of the month's last day, so a 30-day month ends on day 30 at
            // 23:59:59; an invalid month or year throws.
            End = new DateTime(pYear, pMonth, DateTime.DaysInMonth(pYear, pMonth), 23, 59, 59);
        }

        /// <summary>
        /// Adds the specified p date.
        /// </summary>
        /// <param name="pDate">The p date.</param>
        public void Add(DateTime pDate)
        {
            // The first date added fills both unset bounds, so adding a date X and then an earlier
            // date Y gives Start = Y and End = X.
            if (Start == default(DateTime))
            {
                Start = pDate;
            }

            if (End == default(DateTime))
            {
                End = pDate;
            }

            if (Start > pDate)
            {
                Start = pDate;
                // An earlier date cannot also lie past End, so the End check is skipped.
                return;
            }

            if (End < pDate)
            {
                End = pDate;
            }
        }

        /// <summary>
        /// Containses the specified p protocol data log time.
        /// </summary>
        /// <param name="pProtocolDataLogTime">The p protocol data log time.</param>
        /// <returns></returns>
        public bool Contains(DateTime pProtocolDataLogTime)
        {
            // Both bounds count as inside the range.
            return (pProtocolDataLogTime <= End) && (pProtocolDataLogTime >= Start);
        }

        /// <summary>
        /// The years the range touches, e.g. "2020" or "2020-2021".
        /// </summary>
        public string GetContainingYearsAsString()
        {
            return Start.Year == End.Year ? Start.Year.ToString() : Start.Year + "-" + End.Year;
        }

        public bool IsSet()
        {
            // A range from the parameterless constructor stays unset until both bounds are
            // assigned.
            return End != DateTime.MinValue && Start != DateTime.MinValue;
        }
    }
}
