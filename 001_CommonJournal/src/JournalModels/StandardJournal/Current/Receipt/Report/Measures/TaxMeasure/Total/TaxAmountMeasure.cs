/*
 * Total tax measure flagged as ImportantMeasure; the parameterless constructor chains into the
 * other one, so the flag is set either way.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total
{
    public class TaxAmountMeasure : ATaxMeasure
    {
        public TaxAmountMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) 
        {
            ImportantMeasure = true;
        }
        public TaxAmountMeasure() : this(0, 0){}
    }
}
