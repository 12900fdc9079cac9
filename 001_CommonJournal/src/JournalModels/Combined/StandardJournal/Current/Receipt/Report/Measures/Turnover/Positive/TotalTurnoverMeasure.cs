/*
 * Total turnover measure whose parameterless constructor takes the base's parameterless chain
 * rather than passing zeros explicitly.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class TotalTurnoverMeasure : APositiveTurnoverMeasure
    {
        public TotalTurnoverMeasure()
        {
        }

        public TotalTurnoverMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }
}
