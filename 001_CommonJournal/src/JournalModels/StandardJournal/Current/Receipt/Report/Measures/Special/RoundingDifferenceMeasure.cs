/*
 * Special measure for rounding differences; counter and amount both default to 0 when omitted.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special
{
    public class RoundingDifferenceMeasure : ASpecialMeasure
    {
        public RoundingDifferenceMeasure() : this(0, 0) { }

        public RoundingDifferenceMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) { }
    }
}
