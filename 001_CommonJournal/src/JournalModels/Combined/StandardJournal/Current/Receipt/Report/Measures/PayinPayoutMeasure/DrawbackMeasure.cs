/*
 * Pay-in/pay-out measure. Its parameterless constructor chains to the main one with a null
 * currency, an empty name and zero counter and amount.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure
{
    public class DrawbackMeasure : APayinPayoutMeasure
    {
        public DrawbackMeasure(Currency pCurrency, string pIndividualName, int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount, pIndividualName, pCurrency)
        {
        }

        public DrawbackMeasure() : this(null,"",0,0)
        {}
    }
}
