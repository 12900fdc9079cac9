/*
 * Grand total measure kept as its own type, so lookups by exact type can tell it apart from the
 * plain total.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.GrandTotal
{
    public class NegativeGrandTotalMeasure : AGrandTotalMeasure
    {
        public NegativeGrandTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {}

        public NegativeGrandTotalMeasure()
        {
        }
    }
}
