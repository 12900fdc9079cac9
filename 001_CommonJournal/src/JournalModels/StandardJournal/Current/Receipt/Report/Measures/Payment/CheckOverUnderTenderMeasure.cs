/*
 * Check variant of AOverUnderTender; new CheckOverUnderTenderMeasure() picks the parameterless
 * constructor, which chains to (0, 0).
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class CheckOverUnderTenderMeasure : AOverUnderTender
    {
        public CheckOverUnderTenderMeasure() : this(0, 0m) { }

        public CheckOverUnderTenderMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) { }
    }
}
