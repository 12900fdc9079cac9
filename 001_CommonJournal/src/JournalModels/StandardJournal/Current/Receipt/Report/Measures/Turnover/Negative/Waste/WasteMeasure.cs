/*
 * Negative turnover measure for waste. It offers only a constructor taking counter and amount,
 * with no parameterless one.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Waste
{
    public class WasteMeasure : ANegativeTurnoverMeasure
    {
        public WasteMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }
    }
}
