/*
 * Gross measure whose parameterless constructor takes the base's parameterless chain rather than
 * passing an explicit zero counter and amount.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class GrossMeasure : APositiveTurnoverMeasure
    {
        public GrossMeasure()
        {
        }

        public GrossMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }
}
