/*
 * Drawer measure for charges and discounts, built from a counter and amount with an empty name and
 * the Unknown cash-flow type.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer
{
    public class ChargeDiscountInDrawerMeasure : ADrawerStateMeasure
    {
        public ChargeDiscountInDrawerMeasure(int pCounter, decimal pAmount) :
            base(pCounter, pAmount, "", CashFlowType.Unknown)
        {
        }
    }
}
