/*
 * Positive gross turnover total; the parameterless constructor uses the base's parameterless
 * constructor, not (0, 0).
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class GrossTotalMeasure : APositiveTurnoverMeasure
    {
        public GrossTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount) { }

        public GrossTotalMeasure() : base() { }
    }
}
