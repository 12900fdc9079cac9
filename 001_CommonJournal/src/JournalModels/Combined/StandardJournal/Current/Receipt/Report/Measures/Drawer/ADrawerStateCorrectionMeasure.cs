/*
 * Abstract base for drawer-state measures that mark a correction; it only passes counter, amount,
 * name and cash-flow type on to ADrawerStateMeasure.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer
{
    public abstract class ADrawerStateCorrectionMeasure : ADrawerStateMeasure
    {
        protected ADrawerStateCorrectionMeasure(int pCounter, decimal pAmount, string pIndividualName, CashFlowType pType)
            : base(pCounter, pAmount, pIndividualName, pType)
        {
        }
    }
}
