namespace GUI_Common_Journal.General.Values
{
    using Common;
    using Common.EnumSelection;
    using Common_Journal.General.ISO;
    using Common_Journal.General.Values;

    /// <summary>
    ///     Workaround to store selectable currency values
    /// </summary>
    public class CurrencyValueVM : DecimalValueVM, IConvertableViewModel<CurrencyValue>
    {
        private EnumSelectionVM<CurrencyCode> mCurrency;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="pModel"></param>
        public CurrencyValueVM(CurrencyValue pModel) : base(pModel)
        {
            // Set before SetValues so the base class, whose constructor did not set it, limits
            // currency input to two decimal places.
            MaxPrecision = 2;
            // Calls this class's SetValues, which hides the base one, so the typed Model is set as
            // well; the base constructor only set the DecimalValue Model.
            SetValues(pModel);
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="pValue"></param>
        /// <param name="pPrecision"></param>
        /// <param name="pCode"></param>
        /// <param name="pCurrencyChangeable"></param>
        /// <param name="pMaxDigits"></param>
        /// <param name="pMaxPrecision"></param>
        public CurrencyValueVM(
            int pValue,
            int pPrecision = 2,
            CurrencyCode pCode = CurrencyCode.EUR,
            bool pCurrencyChangeable = true,
            int pMaxDigits = 4,
            int pMaxPrecision = 2) : base(pValue, pPrecision, pMaxDigits, pMaxPrecision)
        {
            CurrencyChangeable = pCurrencyChangeable;
            // The model is built from the same precision the base received, so both Model
            // properties describe the same value.
            var model = new CurrencyValue(pValue, pCode, pPrecision);
            SetValues(model);
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="pValue"></param>
        /// <param name="pCode"></param>
        /// <param name="pCurrencyChangeable"></param>
        public CurrencyValueVM(decimal pValue, CurrencyCode pCode = CurrencyCode.EUR, bool pCurrencyChangeable = true)
            : base(pValue)
        {
            CurrencyChangeable = pCurrencyChangeable;
            // Precision is fixed at two here whatever the decimal carries.
            var model = new CurrencyValue(pValue, pCode, 2);
            SetValues(model);
        }

        /// <summary>
        /// Read only when Currency is first built, so changing it afterwards does not change
        /// IsEnabled of an existing selection.
        /// </summary>
        private bool CurrencyChangeable { get; set; }

        /// <summary>
        ///     Currency as selectable, ViewModel
        /// </summary>
        public EnumSelectionVM<CurrencyCode> Currency
        {
            get
            {
                // Built lazily from Model.Currency; if read before SetValues has run, Model is
                // still null and this throws.
                if (mCurrency == null)
                {
                    mCurrency = new EnumSelectionVM<CurrencyCode>();
                    mCurrency.SelectItem(Model.Currency, false);
                    mCurrency.IsEnabled = CurrencyChangeable;
                }

                return mCurrency;
            }
            set
            {
                mCurrency = value;
                ThrowPropertyChangedEvent("Currency");
            }
        }

        /// <summary>
        ///     Provides the Dto
        /// </summary>
        public new CurrencyValue Model { get; set; }

        /// <summary>
        ///     Sets the Dto
        /// </summary>
        /// <param name="pModel"></param>
        public new void SetValues(CurrencyValue pModel)
        {
            base.SetValues(pModel);
            // Both the base Model and this hiding Model end up pointing at the same instance.
            Model = pModel;
        }

        /// <summary>
        ///     Pushes changed data from ViewModel to the Model.
        /// </summary>
        /// <returns>Model</returns>
        public new CurrencyValue ToDataTransferObject()
        {
            // Currency and value are written into the existing Model instance, so callers holding
            // that model see the change.
            Model.Currency = Currency.GetEnum();
            Model.Value = GetValueAsDecimal();
            return Model;
        }
    }
}
