/*
 * Negative turnover measure built either with counter 0 and amount 0 or from a given counter and
 * amount.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Plu
{
    public class NegativePluTotalMeasure : ANegativeTurnoverMeasure
    {
        public NegativePluTotalMeasure() : base(0, decimal.Zero)
        {
        }

        public NegativePluTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }
    }
}
