/*
 * Cancel measure type with a counter and amount, both zero by default, handed unchanged to
 * ACancelMeasure.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel
{
    public class AllCancelMeasure : ACancelMeasure
    {
        public AllCancelMeasure() : base(0, 0.0m)
        {
        }

        public AllCancelMeasure(int pCounter = 0, decimal pAmount = 0.0m) : base(pCounter, pAmount)
        {
        }
    }
}
