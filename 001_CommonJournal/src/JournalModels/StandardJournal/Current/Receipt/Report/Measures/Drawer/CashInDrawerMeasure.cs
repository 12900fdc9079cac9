/*
 * Defines drawer state measures: a cash measure tied to a currency, a generic one named and typed
 * by the caller, and a foreign currency measure that extends the cash one. Every constructor
 * passes counter, amount, name and cash flow type to ADrawerStateMeasure.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer
{
    public class CashInDrawerMeasure : ADrawerStateMeasure
    {
        public Currency.General.Currency Currency { get; set; }

        public CashInDrawerMeasure()  : base(0, 0.0m, "", CashFlowType.Cash)
        {
        }

        /// <summary>
        /// Uses the currency's name as the measure name, so pCurrency must not be null.
        /// </summary>
        public CashInDrawerMeasure(Currency.General.Currency pCurrency, int pCounter = 0, decimal pAmount = 0.0m) : base(pCounter, pAmount, pCurrency.Name, CashFlowType.Cash)
        {
            Currency = pCurrency;
        }
    }

    public class GenericDrawerStateMeasure : ADrawerStateMeasure
    {
        public GenericDrawerStateMeasure() : this("",CashFlowType.Unknown)
        {
        }

        public GenericDrawerStateMeasure(string pName, CashFlowType ptype) : base(0, 0.0m, pName, ptype)
        {
            
        }

        public GenericDrawerStateMeasure(string pMeasureName, CashFlowType pType, int pCount, decimal pAmount) : base(pCount, pAmount, pMeasureName, pType)
        {
        }
    }

    public class ForeignCurrencyInDrawerMeasure : CashInDrawerMeasure
    {
        public Currency.General.Currency ForeignCurrency { get; set; }

        public decimal AmountInForeignCurrency { get; set; }

        public ForeignCurrencyInDrawerMeasure()
        {
            CashFlowType = CashFlowType.ForeignCurrency;
        }

        public ForeignCurrencyInDrawerMeasure(ForeignCurrency pCurrency, int pCount = 0, decimal pAmount = 0.0m) : base(pCurrency.BaseCurrency, pCount, pAmount)
        {
            ForeignCurrency = pCurrency;
            // Overwrites the Cash type set by the base constructor; Currency holds the base
            // currency and ForeignCurrency the foreign one.
            CashFlowType = CashFlowType.ForeignCurrency;
        }

        /// <summary>
        /// True when the value, either counter or the foreign amount is non-zero; a measure that is
        /// all zero counts as empty.
        /// </summary>
        public bool HasAnyValue()
        {
            return (Value != 0.0m || CounterPositionLevel != 0 || CounterReceiptLevel != 00 || AmountInForeignCurrency != 0.0m);
        }
    }
}
