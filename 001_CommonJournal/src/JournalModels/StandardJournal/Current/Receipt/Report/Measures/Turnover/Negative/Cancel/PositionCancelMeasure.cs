/*
 * Position cancel measure: counter and amount go unchanged to ACancelMeasure; a no-argument call
 * uses the parameterless constructor.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel
{
    public class PositionCancelMeasure : ACancelMeasure
    {
        public PositionCancelMeasure() : base(0, 0.0m)
        {
        }

        public PositionCancelMeasure(int pCounter = 0, decimal pAmount = 0.0m) : base(pCounter, pAmount)
        {
        }
    }
}
