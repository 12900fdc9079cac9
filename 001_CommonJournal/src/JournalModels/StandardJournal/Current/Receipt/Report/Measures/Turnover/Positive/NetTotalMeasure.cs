/*
 * Positive net turnover total; counter and amount default to 0, and both constructors reach the
 * same base call.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class NetTotalMeasure : APositiveTurnoverMeasure
    {
        public NetTotalMeasure() : this(0, 0) { }

        public NetTotalMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) { }
    }
}
