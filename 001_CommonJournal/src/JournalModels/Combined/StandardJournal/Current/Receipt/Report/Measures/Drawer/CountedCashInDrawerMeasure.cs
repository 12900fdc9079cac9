/*
 * Correction measure for counted drawer contents; counter, amount, name and cash-flow type all
 * pass through to the base unchanged.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer
{
    public class CountedCashInDrawerMeasure : ADrawerStateCorrectionMeasure
    {
        public CountedCashInDrawerMeasure(int pCounter, decimal pAmount, string pIndividualName, CashFlowType pType)
            : base(pCounter, pAmount, pIndividualName, pType)
        {
        }
    }
}
