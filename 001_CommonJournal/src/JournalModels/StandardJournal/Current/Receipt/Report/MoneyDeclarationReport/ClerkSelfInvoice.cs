/*
 * Report pairing a clerk's drawer state with that clerk's sales report. Both the sales check and
 * the expected currencies come from ClerkReport, while DrawerStateReport is only held.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ClerkReportDTO;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.MoneyDeclarationReport
{
    public class ClerkSelfInvoice : AReport
    {
        public ActualDrawerStateReport.ActualDrawerStateReport DrawerStateReport { get; set; }

        public SingleClerkReport ClerkReport { get; set; }

        public override bool SalesDataExists()
        {
            return ClerkReport != null && ClerkReport.SalesDataExists();
        }

        /// <summary>
        /// Result is whatever ClerkReport.Measures.GetCountableCurrencies() returns. A null
        /// ClerkReport throws NullReferenceException here, whereas SalesDataExists returns false in
        /// that case.
        /// </summary>
        public override CountableCurrencyList GetExpectedCurrencies()
        {
            var expectedCurrencies = new CountableCurrencyList();
            expectedCurrencies = ClerkReport.Measures.GetCountableCurrencies();
            return expectedCurrencies;
        }
    }
}
