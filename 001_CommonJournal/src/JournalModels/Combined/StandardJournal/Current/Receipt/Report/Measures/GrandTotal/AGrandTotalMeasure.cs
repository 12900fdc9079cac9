/*
 * Abstract base for the grand total measures; both constructors only forward to
 * AMeasureWithCounter and add no state.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.GrandTotal
{
    public abstract class AGrandTotalMeasure : AMeasureWithCounter
    {
        protected AGrandTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {}

        protected AGrandTotalMeasure()
        {
        }
    }
}
