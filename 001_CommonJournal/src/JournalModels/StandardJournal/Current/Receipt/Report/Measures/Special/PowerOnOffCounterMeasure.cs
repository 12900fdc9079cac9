/*
 * Special measure for the power on/off counter; counter and amount default to 0 when omitted.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special
{
    public class PowerOnOffCounterMeasure : ASpecialMeasure
    {
        public PowerOnOffCounterMeasure() : this(0, 0) { }

        public PowerOnOffCounterMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) { }
    }
}
