/*
 * Net grand total measure; it adds no state, so only its runtime type separates it from the other
 * grand totals.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.GrandTotal
{
    public class NetGrandTotalMeasure : AGrandTotalMeasure
    {
        public NetGrandTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {}

        public NetGrandTotalMeasure()
        {
        }
    }
}
