/*
 * Defines a report whose data is a list of day measures, each holding a caption, a decimal value
 * and a long counter.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DayReport
{
  public class DayReport:AReport
  {
    /// <summary>
    /// No constructor here creates the list, so it stays null until a caller assigns it.
    /// </summary>
    public List<DayReportMeasure> Measures { get; set; }

    public override bool SalesDataExists()
        {
            throw new NotImplementedException();
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new NotImplementedException();
        }
    }

  public class DayReportMeasure
  {
    public string DayCaption { get; set; }

    public decimal Value { get; set; }
    public long Counter { get; set; }
  }
}
