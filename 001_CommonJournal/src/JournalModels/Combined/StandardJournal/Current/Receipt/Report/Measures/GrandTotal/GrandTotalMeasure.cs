/*
 * Concrete grand total measure; MeasureList.GetMeasureByType finds it only by its exact type,
 * never through its abstract base.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.GrandTotal
{
    public class GrandTotalMeasure : AGrandTotalMeasure
    {
        public GrandTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {}

        public GrandTotalMeasure()
        {
        }
    }
}
