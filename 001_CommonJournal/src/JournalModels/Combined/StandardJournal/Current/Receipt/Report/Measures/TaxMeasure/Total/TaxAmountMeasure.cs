/*
 * Total tax amount. ImportantMeasure is set to true on every construction, because the
 * parameterless constructor chains to the other one.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total
{
    public class TaxAmountMeasure : ATaxMeasure
    {
        public TaxAmountMeasure(int pCounter=0, decimal pAmount=0) : base(pCounter, pAmount)
        {
            ImportantMeasure = true;
        }

        public TaxAmountMeasure() : this(0,0)
        {
        }
    }
}
