/*
 * Cash measure for a foreign currency, where Currency holds the base currency and ForeignCurrency
 * and AmountInForeignCurrency hold the foreign side. Both constructors overwrite the Cash type set
 * by the base with ForeignCurrency.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer
{
    public class ForeignCurrencyInDrawerMeasure : CashInDrawerMeasure
    {
        public Currency ForeignCurrency { get; set; }
        public decimal AmountInForeignCurrency { get; set; }

        public ForeignCurrencyInDrawerMeasure()
        {
            CashFlowType = CashFlowType.ForeignCurrency;
        }

        /// <summary>
        /// pCurrency must be non-null, because its BaseCurrency supplies Currency and the name
        /// before this body runs.
        /// </summary>
        public ForeignCurrencyInDrawerMeasure(ForeignCurrency pCurrency, int pCount = 0, decimal pAmount = 0) : base(
            pCurrency.BaseCurrency, pCount, pAmount)
        {
            ForeignCurrency = pCurrency;
            CashFlowType = CashFlowType.ForeignCurrency;
        }

        public bool HasAnyValue()
        {
            // True if the value, either counter or the foreign amount is non-zero; for example,
            // all zero except AmountInForeignCurrency 20 gives true.
            return Value != decimal.Zero || CounterPositionLevel != decimal.Zero || CounterReceiptLevel != decimal.Zero ||
                   AmountInForeignCurrency != decimal.Zero;
        }
    }
}
