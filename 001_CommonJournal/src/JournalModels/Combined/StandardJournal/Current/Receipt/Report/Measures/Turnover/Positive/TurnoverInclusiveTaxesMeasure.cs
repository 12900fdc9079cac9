/*
 * Turnover measure including taxes whose parameterless constructor takes the base's parameterless
 * chain rather than passing zeros explicitly.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class TurnoverInclusiveTaxesMeasure : APositiveTurnoverMeasure
    {
        public TurnoverInclusiveTaxesMeasure()
        {
        }

        public TurnoverInclusiveTaxesMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }
}
