/*
 * Report holding a list of per-day measures, each with a caption, value and counter, and plugging
 * into the AReport base through its two overridden report methods. Measures stays null until
 * assigned.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DayReport
{
    public class DayReport : AReport
    {
        public List<DayReportMeasure> Measures { get; set; }

        public override Boolean SalesDataExists()
        {
            throw new NotImplementedException();
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new NotImplementedException();
        }
    }
}
