/*
 * Turnover measure excluding taxes. A call without arguments binds to the parameterless
 * constructor, and both constructors pass counter 0 and amount 0 explicitly.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class TurnoverExclusiveTaxesMeasure : APositiveTurnoverMeasure
    {
        public TurnoverExclusiveTaxesMeasure() : base(0, decimal.Zero)
        {
        }

        public TurnoverExclusiveTaxesMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }
}
