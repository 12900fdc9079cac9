/*
 * Groups the four programming sub-view-models (PLU, payment types, tax rates, currencies) under
 * one view-model that views can bind to. Each property creates its sub-view-model on first read,
 * so a binding never receives null. Setting a property replaces the instance and raises a change
 * notification under that property's name.
 */
using MD_TSE_GUI.VM.Host.CRFunctions.Programming.Currencies;
using MD_TSE_GUI.VM.Host.CRFunctions.Programming.PaymentTypes;
using MD_TSE_GUI.VM.Host.CRFunctions.Programming.PLU;
using MD_TSE_GUI.VM.Host.CRFunctions.Programming.Tax;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Programming
{
    public class ProgrammingModeVM : ABaseVM
    {
        /// <summary>
        /// The lazy creation in the getter raises no change notification; only the setter does. A
        /// value set to null is replaced by a new instance on the next read.
        /// </summary>
        public PluProgrammingVM PluProgramming { get { if (mPluProgramming == null) { mPluProgramming = new PluProgrammingVM(); } return mPluProgramming; } set { mPluProgramming = value; ThrowPropertyChangedEvent("PluProgramming"); } } private PluProgrammingVM mPluProgramming;

        public PaymentTypeConfigVM PaymentTypeConfig { get { if (mPaymentTypeConfig == null) { mPaymentTypeConfig = new PaymentTypeConfigVM(); } return mPaymentTypeConfig; } set { mPaymentTypeConfig = value; ThrowPropertyChangedEvent("PaymentTypeConfig"); } } private PaymentTypeConfigVM mPaymentTypeConfig;

        public TaxrateProgrammingVM TaxProgramming { get { if (mTaxProgramming == null) { mTaxProgramming = new TaxrateProgrammingVM(); } return mTaxProgramming; } set { mTaxProgramming = value; ThrowPropertyChangedEvent("TaxProgramming"); } } private TaxrateProgrammingVM mTaxProgramming;

        public CurrencyProgrammingVM CurrencyProgramming { get { if (mCurrencyProgramming == null) { mCurrencyProgramming = new CurrencyProgrammingVM(); } return mCurrencyProgramming; } set { mCurrencyProgramming = value; ThrowPropertyChangedEvent("CurrencyProgramming"); } } private CurrencyProgrammingVM mCurrencyProgramming;
    }
}
