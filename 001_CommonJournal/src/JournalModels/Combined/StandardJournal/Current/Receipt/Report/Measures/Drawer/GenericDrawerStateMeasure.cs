/*
 * Drawer measure with a caller-chosen name and cash-flow type. The empty constructor chains to the
 * two-argument one, giving an empty name, the Unknown type, counter 0 and amount 0. The
 * four-argument constructor sets all four.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer
{
    public class GenericDrawerStateMeasure : ADrawerStateMeasure
    {
        public GenericDrawerStateMeasure() : this("", CashFlowType.Unknown)
        {
        }

        public GenericDrawerStateMeasure(string pName, CashFlowType ptype) : base(0, decimal.Zero, pName, ptype)
        {
        }

        public GenericDrawerStateMeasure(string pMeasureName, CashFlowType pType, int pCount, decimal pAmount)
            : base(pCount, pAmount, pMeasureName, pType)
        {
        }
    }
}
