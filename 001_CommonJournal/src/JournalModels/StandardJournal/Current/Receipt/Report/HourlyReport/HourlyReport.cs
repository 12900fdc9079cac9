/*
 * Holds a report split into time spans, each with its own count and amount, plus overall totals.
 * ToString appends one line per span to the base text; the totals are plain properties, and
 * nothing here computes them from the spans.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.Calendar;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.System;
using Common_Journal.JournalModels.Tables.Machine;
using Common_Journal.JournalModels.XJournal.XModels.Lines._1.Licences.Liense;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.HourlyReport
{
    public class HourlyReport : AReport
    {
        public List<HourlyReportSpan> Hours { get; set; }

        public int TotalCount { get; set; }

        public decimal TotalAmount { get; set; }

        public override string ToString()
        {
            var res = base.ToString();
            if (Hours == null)
                return res;
            foreach (var hourlyReportSpan in Hours)
            {
                res += hourlyReportSpan + "\r\n";
            }
            return res;
        }
    }

    public class HourlyReportSpan
    {
        public TimeSpan T1 { get; set; }

        public TimeSpan T2 { get; set; }

        public int Count { get; set; }

        public Decimal Amount { get; set; }

        public override string ToString()
        {
            // Example: T1 of 8 hours, T2 of 9 hours, count 3 and amount 12.50 print as "08:00:00 -
            // 09:00:00 Count: 3 Amount: 12.50"; the amount uses the current culture's number
            // format.
            var res = T1 + " - " + T2 + " Count: " + Count + " Amount: " + Amount;
            return res;
        }
    }
}
