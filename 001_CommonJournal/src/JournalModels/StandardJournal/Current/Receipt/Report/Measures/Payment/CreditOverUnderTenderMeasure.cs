/*
 * Over/under-tender measure with an extra FunctionID. The parameterless constructor leaves
 * FunctionID at 0, while the other constructor defaults it to 1.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class CreditOverUnderTenderMeasure : AOverUnderTender
    {
        public int FunctionID { get; set; }

        public CreditOverUnderTenderMeasure() : base(0, 0) { }

        public CreditOverUnderTenderMeasure(int pI = 1, int pCount = 0, decimal pAmount = 0) : base(pCount, pAmount)
        {
            FunctionID = pI;
        }
    }
}
