/*
 * Holds the currency setup: one home currency plus a list of other currencies. The constructor
 * fills both with fixed defaults through SetStandardValues.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Programming.Currencies
{
    public class CurrencyProgrammingVM : ABaseVM
    {
        private CurrencyVM mHomeCurrency;
        private CurrencyListVM mCurrencyList;

        public CurrencyProgrammingVM()
        {
            SetStandardValues();
        }

        /// <summary>
        /// EUR is the home currency, with factor 1 and symbol €, and it cannot be programmed. USD,
        /// AUD, CAD and MAD get IDs 1 to 4 and factor 1.3, and only MAD is programmable. AUD is
        /// given "$". USD, CAD and MAD have no symbol passed, so CurrencyVM uses their enum names.
        /// The home currency keeps the default ID 0.
        /// </summary>
        private void SetStandardValues()
        {
            HomeCurrency = new CurrencyVM(CurrencyCodes.EUR, pFactor: 1m, pIsProgrammable: false, pCurrencySymbol: "€");
            CurrencyList.Add(new CurrencyVM(CurrencyCodes.USD, 1, 1.3m, false));
            CurrencyList.Add(new CurrencyVM(CurrencyCodes.AUD, 2, 1.3m, false, pCurrencySymbol: "$"));
            CurrencyList.Add(new CurrencyVM(CurrencyCodes.CAD, 3, 1.3m, false));
            CurrencyList.Add(new CurrencyVM(CurrencyCodes.MAD, 4, 1.3m, true));
        }

        public CurrencyListVM CurrencyList
        {
            get
            {
                // Lazy creation lets SetStandardValues call Add before any list has been assigned.
                // Creating the list here raises no change notification; only the setter does.
                if (this.mCurrencyList == null)
                {
                    this.mCurrencyList = new CurrencyListVM();
                }
                return this.mCurrencyList;
            }
            set
            {
                this.mCurrencyList = value;
                ThrowPropertyChangedEvent("CurrencyList");
            }
        }

        public CurrencyVM HomeCurrency
        {
            get
            {
                return mHomeCurrency;
            }
            set
            {
                mHomeCurrency = value;
                ThrowPropertyChangedEvent("HomeCurrency");
            }
        }


    }
}
