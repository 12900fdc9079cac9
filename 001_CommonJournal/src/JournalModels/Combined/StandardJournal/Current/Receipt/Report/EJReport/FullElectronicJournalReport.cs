/*
 * Declares an electronic journal report type whose SalesDataExists and GetExpectedCurrencies both
 * throw NotImplementedException.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.EJReport
{
	public class FullElectronicJournalReport : AElectronicJournalReport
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
