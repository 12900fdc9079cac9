/*
 * Abstract base for special counter measures; it forwards counter and amount to
 * AMeasureWithCounter unchanged.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special
{
    public abstract class ASpecialMeasure : AMeasureWithCounter
    {
        protected ASpecialMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount) { }
    }
}
