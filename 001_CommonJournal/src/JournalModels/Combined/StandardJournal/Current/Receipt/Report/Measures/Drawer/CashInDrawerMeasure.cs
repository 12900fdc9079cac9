/*
 * Cash drawer measure tied to a currency, which its own constructors type as Cash. The currency
 * constructor reads pCurrency.Name, so the currency must be non-null. The empty constructor leaves
 * Currency null and the name empty.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer
{
    public class CashInDrawerMeasure : ADrawerStateMeasure
    {
        public Currency Currency { get; set; }

        public CashInDrawerMeasure() : base(0, decimal.Zero, "", CashFlowType.Cash)
        {
        }

        public CashInDrawerMeasure(Currency pCurrency, int pCounter = 0, decimal pAmount = 0)
            : base(pCounter, pAmount, pCurrency.Name, CashFlowType.Cash)
        {
            Currency = pCurrency;
        }
    }
}
