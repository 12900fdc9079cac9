/*
 * Abstract base for table measures; it forwards counter and amount to the counted-measure base.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral.Table
{
    public abstract class ATableMeasure : AMeasureWithCounter
    {
        protected ATableMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }
    }
}
