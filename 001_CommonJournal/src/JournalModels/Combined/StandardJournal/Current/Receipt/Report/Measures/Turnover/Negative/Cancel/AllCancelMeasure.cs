/*
 * Cancellation measure. A call without arguments binds to the parameterless constructor, and both
 * constructors then give counter 0 and amount 0.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel
{
    public class AllCancelMeasure : ACancelMeasure
    {
        public AllCancelMeasure() : base(0, decimal.Zero)
        {
        }

        public AllCancelMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }
}
