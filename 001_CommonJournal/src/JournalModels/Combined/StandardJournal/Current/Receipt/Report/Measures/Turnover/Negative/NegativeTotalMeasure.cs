/*
 * Negative total measure. A call without arguments binds to the parameterless constructor, and
 * either way the result is counter 0 and amount 0.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative
{
    public class NegativeTotalMeasure : ANegativeTurnoverMeasure
    {
        public NegativeTotalMeasure() : base(0, decimal.Zero)
        {
        }

        public NegativeTotalMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }
}
