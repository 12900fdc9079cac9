/*
 * Receipt cancel measure storing a counter and amount through ACancelMeasure, both zero when
 * constructed without arguments.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel
{
    public class ReceiptCancelMeasure : ACancelMeasure
    {
        public ReceiptCancelMeasure() : base(0, 0.0m)
        {
        }

        public ReceiptCancelMeasure(int pCounter = 0, decimal pAmount = 0.0m) : base(pCounter, pAmount)
        {
        }
    }
}
