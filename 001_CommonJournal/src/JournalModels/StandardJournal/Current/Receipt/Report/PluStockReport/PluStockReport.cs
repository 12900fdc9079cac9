/*
 * Holds the stock quantities of PLUs as a report receipt: each StockPlu entry pairs a numeric PLU
 * id and a name with a decimal stock amount, so fractional quantities can be stored.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluStockReport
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

    public class StockPlu
    {
        public long PluID { get; set; }
        public String Name { get; set; }
        public decimal Stock { get; set; }
    }
}
