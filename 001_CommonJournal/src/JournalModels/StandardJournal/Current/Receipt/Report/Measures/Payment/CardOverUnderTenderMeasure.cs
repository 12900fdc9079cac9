/*
 * Card variant of AOverUnderTender; new CardOverUnderTenderMeasure() resolves to the parameterless
 * constructor, which chains to (0, 0).
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class CardOverUnderTenderMeasure : AOverUnderTender
    {
        public CardOverUnderTenderMeasure() : this(0, 0m) { }

        public CardOverUnderTenderMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) { }
    }
}
