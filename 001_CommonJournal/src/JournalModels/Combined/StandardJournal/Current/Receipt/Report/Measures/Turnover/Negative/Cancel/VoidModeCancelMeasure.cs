/*
 * Cancellation measure for void mode, built either with counter 0 and amount 0 or from a given
 * counter and amount.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel
{
    public class VoidModeCancelMeasure : ACancelMeasure
    {
        public VoidModeCancelMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }

        public VoidModeCancelMeasure() : base(0, decimal.Zero)
        {
        }
    }
}
