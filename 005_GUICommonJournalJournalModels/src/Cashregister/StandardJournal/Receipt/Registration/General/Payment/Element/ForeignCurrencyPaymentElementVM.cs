/*
 * Presents a payment made in a foreign currency. The base class supplies the caption and the
 * amount text, and this class adds the foreign amount, the drawback in that currency and the
 * currency with its conversion factor, each with a setter that raises a change notification.
 * SetValues hides the drawback and factor rows when their source values are zero or missing.
 * ToDataTransferObject returns the held model object itself.
 */
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using GUI_Common_Journal.Common;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Payment.Element
{
    public class ForeignCurrencyPaymentElementVM : PaymentElementVM, IConvertableViewModel<ForeignCurrencyPaymentElement>
    {
        private CurrencyVM                              mCurrency;
        private decimal                                 mCurrency_amount;
        private decimal                                 mDrawback;

        private Visibility                              mFactor_visibility;
        private Visibility                              mDrawback_visibility;

        /// <summary>
        /// The base constructor runs first and fills the caption and amount text from pDto. The
        /// overload call below then adds the foreign-currency values, replacing a null pDto with a
        /// new empty element.
        /// </summary>
        public ForeignCurrencyPaymentElementVM(ForeignCurrencyPaymentElement pDto, APayableRegistrationReceiptVM pOwner) : base(pDto, pOwner) 
        {
            SetValues(pDto);
        }

        #region Properties

        public Visibility FactorVisibility
        {
            get { return mFactor_visibility; }
            set
            {
                mFactor_visibility = value;
                ThrowPropertyChangedEvent(nameof(FactorVisibility));
            }
        }

        public Visibility DrawbackVisibility
        {
            get { return mDrawback_visibility; }
            set
            {
                mDrawback_visibility = value;
                ThrowPropertyChangedEvent(nameof(DrawbackVisibility));
            }
        }

        public CurrencyVM Currency
        {
            get
            {
                // Built on first read from the Model current at that time. Later SetValues calls
                // keep this instance and only overwrite its ConversionFactor.
                if (mCurrency == null)
                {
                    mCurrency = new CurrencyVM(Model.Currency);
                }

                return mCurrency;
            }
            set
            {
                mCurrency = value;
                ThrowPropertyChangedEvent(nameof(Currency));
            }
        }

        public decimal Drawback
        {
            get { return mDrawback; }
            set
            {
                mDrawback = value;
                ThrowPropertyChangedEvent(nameof(Drawback));
            }
        }

        public decimal CurrencyAmount
        {
            get { return mCurrency_amount; }
            set
            {
                mCurrency_amount = value;
                ThrowPropertyChangedEvent(nameof(CurrencyAmount));
            }
        }

        /// <summary>
        /// Hides the inherited Model with the foreign-currency type. Members of this class read
        /// this property, while the base SetValues(PaymentElement) works on the inherited one.
        /// </summary>
        public ForeignCurrencyPaymentElement Model { get; set; }

        #endregion

        #region Methods

        public void SetValues(ForeignCurrencyPaymentElement pModel)
        {
            if(pModel == null)
                pModel = new ForeignCurrencyPaymentElement();

            // Model must be assigned before Currency is read two lines below, because the lazy
            // getter builds the CurrencyVM from Model.Currency.
            Model = pModel;
            CurrencyAmount = Model.ValueForeignCurrency;
            if (pModel.Currency != null)
                Currency.ConversionFactor = pModel.Currency.Factor;
            Drawback = Model.DrawbackThisCurrency;
         
            // For example, a DrawbackThisCurrency of 0 collapses the drawback row. No currency, or
            // a Factor of 0, collapses the factor row, while a Factor of 1.2 shows it.
            DrawbackVisibility = Model.DrawbackThisCurrency == 0 ? Visibility.Collapsed : Visibility.Visible;
            FactorVisibility = Model.Currency == null || Model.Currency.Factor == 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        public ForeignCurrencyPaymentElement ToDataTransferObject()
        {
            // Model has a public setter, so it can be null here. A new empty element is then
            // stored, and this call and later ones return that same object.
            if(Model == null)
                Model = new ForeignCurrencyPaymentElement();

            return Model;
        }
        #endregion
    }
}
