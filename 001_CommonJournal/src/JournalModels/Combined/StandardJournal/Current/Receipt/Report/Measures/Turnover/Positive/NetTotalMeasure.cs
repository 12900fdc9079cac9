/*
 * Net total measure. A call without arguments binds to the parameterless constructor, giving
 * counter 0 and amount 0.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class NetTotalMeasure : APositiveTurnoverMeasure
    {
        public NetTotalMeasure() : base(0, decimal.Zero)
        {
        }

        public NetTotalMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }
}
