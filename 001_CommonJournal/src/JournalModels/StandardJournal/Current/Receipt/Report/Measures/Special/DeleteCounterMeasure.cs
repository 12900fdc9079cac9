/*
 * Special measure for the delete counter; counter and amount both default to 0 when omitted.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special
{
    public class DeleteCounterMeasure : ASpecialMeasure
    {
        public DeleteCounterMeasure() : this(0, 0) { }

        public DeleteCounterMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) { }
    }
}
