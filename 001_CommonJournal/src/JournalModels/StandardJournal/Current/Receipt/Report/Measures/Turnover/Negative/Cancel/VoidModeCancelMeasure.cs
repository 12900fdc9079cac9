/*
 * Concrete cancel measure for void mode. The parameterless constructor zeroes counter and value;
 * the other forwards both to ACancelMeasure.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel
{
    public class VoidModeCancelMeasure : ACancelMeasure
    {
        public VoidModeCancelMeasure(int pCounter, decimal pAmount)
            : base(pCounter, pAmount)
        {
        }

        public VoidModeCancelMeasure()
            : base(0, 0)
        {
        }
    }
}
