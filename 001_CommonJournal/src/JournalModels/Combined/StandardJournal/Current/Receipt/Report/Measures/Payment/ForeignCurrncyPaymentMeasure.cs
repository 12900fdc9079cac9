/*
 * Payment measure tied to a currency. The base receives the currency's Name as the measure name,
 * or null when no currency is given, and always gets CashFlowType.ForeignCurrency, so
 * MeasureList.GetPaymentMeasureByType(CashFlowType.ForeignCurrency) can find it.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class ForeignCurrncyPaymentMeasure : APaymentTypeMeasure
    {
        public Currency Currency { get; set; }
        public ForeignCurrncyPaymentMeasure() :
            this(null,0,0)
        {}

        public ForeignCurrncyPaymentMeasure(Currency pCurrency, int pCount = 0, decimal pAmount = 0)
            : base(pCount, pAmount,pCurrency != null ? pCurrency.Name : null,CashFlowType.ForeignCurrency)
        {
            Currency = pCurrency;
        }
    }
}
