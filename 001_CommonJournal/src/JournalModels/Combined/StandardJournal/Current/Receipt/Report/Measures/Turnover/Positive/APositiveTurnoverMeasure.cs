/*
 * Abstract base for measures that raise turnover. Besides forwarding counter and amount, it offers
 * a parameterless constructor that calls the base's parameterless one.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public abstract class APositiveTurnoverMeasure : AMeasureWithCounter
    {
        protected APositiveTurnoverMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }

        protected APositiveTurnoverMeasure()
        {
        }
    }
}
