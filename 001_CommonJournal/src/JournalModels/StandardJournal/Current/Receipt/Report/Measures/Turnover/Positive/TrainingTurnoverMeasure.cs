/*
 * Positive turnover measure with only a parameterless constructor, which relies on the base's own.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class TrainingTurnoverMeasure : APositiveTurnoverMeasure
    {
        public TrainingTurnoverMeasure() { }
    }
}
