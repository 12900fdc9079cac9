/*
 * Special measure for the guest counter; counter and amount both default to 0 when omitted.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special
{
    public class GuestCounterMeasure : ASpecialMeasure
    {
        public GuestCounterMeasure() : this(0, 0) { }

        public GuestCounterMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount){}
    }
}
