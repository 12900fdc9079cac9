/*
 * Cash variant of AOverUnderTender; new CashOverUnderTenderMeasure() picks the parameterless
 * constructor, which chains to (0, 0).
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class CashOverUnderTenderMeasure : AOverUnderTender
    {
        public CashOverUnderTenderMeasure() : this(0, 0m) { }

        public CashOverUnderTenderMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) { }
    }
}
