/*
 * Drawer total measure with a fixed name and the Unknown type. Only the parameterless constructor
 * sets ImportantMeasure to true; the counter-and-amount constructor leaves it as the base sets it.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer
{
    public class TotalDrawerValueMeasure : ADrawerStateMeasure
    {
        public TotalDrawerValueMeasure() : this(0, decimal.Zero)
        {
            ImportantMeasure = true;
        }

        public TotalDrawerValueMeasure(int pCounter, decimal pAmount)
            : base(pCounter, pAmount, "Lade Total", CashFlowType.Unknown)
        {
        }
    }
}
