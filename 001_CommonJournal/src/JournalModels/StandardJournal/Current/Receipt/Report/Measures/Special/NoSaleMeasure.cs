/*
 * Special measure for no-sale events; counter and amount default to 0 when omitted.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special
{
    public class NoSaleMeasure : ASpecialMeasure
    {
        public NoSaleMeasure() : this(0,0) { }

        public NoSaleMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) { }
    }
}
