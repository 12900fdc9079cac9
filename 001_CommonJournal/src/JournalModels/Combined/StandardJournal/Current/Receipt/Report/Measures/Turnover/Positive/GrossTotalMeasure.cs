/*
 * Gross total measure whose parameterless constructor takes the base's parameterless chain rather
 * than passing an explicit counter and amount.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class GrossTotalMeasure : APositiveTurnoverMeasure
    {
        public GrossTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }

        public GrossTotalMeasure()
        {
        }
    }
}
