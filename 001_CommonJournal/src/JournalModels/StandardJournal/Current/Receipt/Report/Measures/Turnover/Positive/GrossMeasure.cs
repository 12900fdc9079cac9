/*
 * Positive turnover measure; new GrossMeasure() uses the base's parameterless constructor, not the
 * (0, 0) overload.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class GrossMeasure : APositiveTurnoverMeasure
    {
        public GrossMeasure() { }

        public GrossMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) { }

    }
}
