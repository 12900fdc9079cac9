/*
 * Declares a per-table PLU report type whose SalesDataExists and GetExpectedCurrencies both throw
 * NotImplementedException.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluPerTable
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
