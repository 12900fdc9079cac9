/*
 * Over/under tender measure with a function ID. new CreditOverUnderTenderMeasure() leaves
 * FunctionID at 0, while new CreditOverUnderTenderMeasure(1) sets it to 1.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class CreditOverUnderTenderMeasure : AOverUnderTender
    {
        public int FunctionID { get; set; }
        public CreditOverUnderTenderMeasure() : base(0, 0)
        {
        }

        public CreditOverUnderTenderMeasure(int pI=1,int pCount = 0 ,decimal pAmount = 0) : base(pCount, pAmount)
        {
            FunctionID = pI;
        }
    }
}
