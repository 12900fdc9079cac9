/*
 * Pay-in/pay-out measure without its own state. Its defaults are zero counter and amount, an empty
 * name and a null currency.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure
{
    public class PayoutMeasure : APayinPayoutMeasure
    {
        public PayoutMeasure() : base(0, 0,"",null)
        {
        }

        public PayoutMeasure(Currency pCurrency,string pIndividualName,int pCounter=0,decimal pAmount=0) : base(pCounter, pAmount, pIndividualName,pCurrency)
        {}
    }
}
