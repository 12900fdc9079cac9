/*
 * Declares three grand total measure types that add nothing to AMeasureWithCounter beyond their
 * type, passing counter and amount through unchanged. Lookups such as MeasureList.GetMeasureByType
 * compare exact types, so the three stay apart.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.GrandTotal
{
    public abstract class AGrandTotalMeasure : AMeasureWithCounter
    {
        protected AGrandTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }

        protected AGrandTotalMeasure()
        {
        }
    }

    public class GrandTotalMeasure : AGrandTotalMeasure
    {
        public GrandTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }

        public GrandTotalMeasure()
        {
        }
    }

    public class NegativeGrandTotalMeasure : AGrandTotalMeasure
    {
        public NegativeGrandTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }

        public NegativeGrandTotalMeasure()
        {
        }
    }

    public class NetGrandTotalMeasure : AGrandTotalMeasure
    {
        public NetGrandTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }

        public NetGrandTotalMeasure()
        {
        }
    }
}
