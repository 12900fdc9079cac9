/*
 * Abstract base for cancellation measures, a kind of negative turnover, and forwards only counter
 * and amount.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel
{
    public abstract class ACancelMeasure : ANegativeTurnoverMeasure
    {
        public ACancelMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }
    }
}
