/*
 * Negative total measure; counter and amount pass unchanged to ANegativeTurnoverMeasure, and both
 * start at zero by default.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative
{
    public class NegativeTotalMeasure : ANegativeTurnoverMeasure
    {
        public NegativeTotalMeasure() : base(0, 0.0m)
        {
        }

        public NegativeTotalMeasure(int pCounter = 0, decimal pAmount = 0.0m) : base(pCounter, pAmount)
        {
        }
    }
}
