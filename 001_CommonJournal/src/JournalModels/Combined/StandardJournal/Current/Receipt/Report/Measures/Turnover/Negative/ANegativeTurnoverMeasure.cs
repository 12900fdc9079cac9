/*
 * Abstract base for measures that lower turnover; it passes counter and amount on to the
 * counted-measure base.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative
{
    public abstract class ANegativeTurnoverMeasure : AMeasureWithCounter
    {
        protected ANegativeTurnoverMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }
    }
}
