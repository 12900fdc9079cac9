/*
 * Net sales total; it adds no state, and the parameterless constructor gives zero counter and
 * amount.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total
{
    public class NetSalesTotalMeasure : ATaxMeasure
    {
        public NetSalesTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {}

        public NetSalesTotalMeasure() : base(0, 0)
        {
        }
    }
}
