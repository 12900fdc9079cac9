/*
 * Gross sales total; it adds nothing to ATaxMeasure, and the parameterless form starts at zero.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total
{
    public class GrossSalesMeasure : ATaxMeasure
    {
        public GrossSalesMeasure() : base(0, 0)
        {
        }

        public GrossSalesMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {}
    }
}
