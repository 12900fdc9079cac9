/*
 * Pairs a clerk's SingleClerkReport with a drawer state report. Sales data exists only when
 * ClerkReport is set and has measures. GetExpectedCurrencies reads ClerkReport.Measures directly,
 * so both must be non-null.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO;
using Common_Journal.JournalModels.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.MoneyDeclarationReport
{
	public class ClerkSelfInvoice : AReport
	{
	    public ActualDrawerStateReport.ActualDrawerStateReport DrawerStateReport { get; set; }
		public SingleClerkReport ClerkReport { get; set; }

		public override bool SalesDataExists()
		{
			return ClerkReport != null && ClerkReport.SalesDataExists();
		}

		public override CountableCurrencyList GetExpectedCurrencies()
		{
			return ClerkReport.Measures.GetCountableCurrencies();
		}
	}
}
