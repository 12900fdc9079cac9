/*
 * Stores one currency's settings: code, ID, conversion factor, whether it may be programmed, and
 * display symbol. Every setter raises a property-change notification, even when the value has not
 * changed. The constructor's defaults are ID 0, factor 0, programmable true and an empty symbol.
 * An empty symbol is replaced by the currency code's name.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Programming.Currencies
{
    public class CurrencyVM : ABaseVM
    {
        private decimal mConversionFactor;
        private CurrencyCodes mCurrencyCode;
        private int mID;
        private bool mIsProgrammable;
        private string mCurrencySymbol;

        public CurrencyVM(CurrencyCodes pCode, int pID = 0, decimal pFactor = 0, bool pIsProgrammable = true, string pCurrencySymbol = "")
        {
            // CurrencyCode has to be assigned before the symbol fallback below, because that
            // fallback reads the property.
            CurrencyCode = pCode;
            ConversionFactor = pFactor;
            IsProgrammable = pIsProgrammable;
            ID = pID;
            // A null or empty symbol falls back to the enum name, so CurrencyCodes.USD with no
            // symbol shows "USD".
            if (string.IsNullOrEmpty(pCurrencySymbol))
            {
                CurrencySymbol = CurrencyCode.ToString();
            }
            else
            {
                CurrencySymbol = pCurrencySymbol;
            }
        }


        public bool IsProgrammable
        {
            get
            {
                return mIsProgrammable;
            }
            set
            {
                mIsProgrammable = value;
                ThrowPropertyChangedEvent("IsProgrammable");
            }
        }

        public int ID
        {
            get
            {
                return mID;
            }
            set
            {
                mID = value;
                ThrowPropertyChangedEvent("ID");
            }
        }

        /// <summary>
        /// Not validated. Zero comes from the constructor default whenever pFactor is omitted.
        /// </summary>
        public decimal ConversionFactor
        {
            get
            {
                return mConversionFactor;
            }
            set
            {
                mConversionFactor = value;
                ThrowPropertyChangedEvent("ConversionFactor");
            }
        }

        public CurrencyCodes CurrencyCode
        {
            get
            {
                return mCurrencyCode;
            }
            set
            {
                mCurrencyCode = value;
                ThrowPropertyChangedEvent("CurrencyCode");
            }
        }

        public string CurrencySymbol
        {
            get
            {
                return mCurrencySymbol;
            }
            set
            {
                mCurrencySymbol = value;
                ThrowPropertyChangedEvent("CurrencySymbol");
            }
        }

    }
}
