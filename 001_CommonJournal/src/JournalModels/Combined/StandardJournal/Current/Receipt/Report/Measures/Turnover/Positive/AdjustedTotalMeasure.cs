/*
 * Positive turnover measure that can only be built from a count and amount.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class AdjustedTotalMeasure : APositiveTurnoverMeasure
    {
        public AdjustedTotalMeasure(int pCount, decimal pAmount) : base(pCount, pAmount)
        {
        }
    }
}
