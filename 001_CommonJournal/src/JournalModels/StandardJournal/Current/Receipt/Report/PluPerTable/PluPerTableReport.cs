/*
 * Report type with no properties of its own; it only supplies overrides of AReport's
 * SalesDataExists and GetExpectedCurrencies.
 */
using System;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluPerTable
{
    public class PluPerTableReport : AReport
    {
        public override bool SalesDataExists()
        {
            throw new NotImplementedException();
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new NotImplementedException();
        }
    }
}
