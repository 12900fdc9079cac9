/*
 * Cancellation measure built either with counter 0 and amount 0 or from a given counter and
 * amount, both forwarded to ACancelMeasure.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel
{
    public class InstantCancelMeasure : ACancelMeasure
    {
        public InstantCancelMeasure() : base(0, decimal.Zero)
        {
        }

        public InstantCancelMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }
    }
}
