/*
 * Holds a stock listing as a plain list of StockPlu entries. Each entry pairs a PLU ID and name
 * with a stock quantity kept as a decimal, so fractional quantities fit.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.UrgentPlu;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluStockReport
{
    public class PluStockReport : AReport
    {
        public List<StockPlu> StockPlus { get; set; }

        public override bool SalesDataExists()
        {
            throw new NotImplementedException();
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// One row per item; the report does no lookup or aggregation over these rows.
    /// </summary>
    public class StockPlu
    {
        public long PluID { get; set; }
        public string Name { get; set; }
        public decimal Stock { get; set; }
    }
}
