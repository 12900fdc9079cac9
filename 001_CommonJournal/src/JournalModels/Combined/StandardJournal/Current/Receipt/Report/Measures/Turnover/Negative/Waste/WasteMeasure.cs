/*
 * Waste measure counted as negative turnover, and buildable only from a counter and amount.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Waste
{
    public class WasteMeasure : ANegativeTurnoverMeasure
    {
        public WasteMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }
    }
}
