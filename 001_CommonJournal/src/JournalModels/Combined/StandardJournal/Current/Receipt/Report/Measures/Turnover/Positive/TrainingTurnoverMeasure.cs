/*
 * Training turnover measure built only through the parameterless base constructor chain.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class TrainingTurnoverMeasure : APositiveTurnoverMeasure
    {
        public TrainingTurnoverMeasure()
        {
        }
    }
}
