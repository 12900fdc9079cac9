/*
 * Presents one currency for editing. It mirrors the model's name, symbol and domestic flag, plus
 * the conversion factor of a foreign currency. SetDomesticValue and SetForeignValue convert
 * between the two amounts with that factor, each one updating the other side. The constructor
 * loads the model before choosing visibilities, because the factor field's visibility reads
 * Model.IsDomestic. ToDataTransferObject writes the edited values back into the held model.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Unit;
using Common_Journal.JournalModels.StandardJournal.Current.General.Foundation.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General.Currency;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Currency.List;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Currency.List.Unit;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Foundation.List.Tax;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Currency
{
    public class CurrencyVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Currency>
    {
        public CurrencyVM(Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Currency pModel)
        {
            SetValues(pModel);
            SetVisibilities();

            // Reads Model.IsDomestic, which SetValues also copies into the IsDomestic
            // property. Hidden keeps the layout space, unlike Collapsed.
            if (Model.IsDomestic)
            {
                ConversionFactorCanBeSetVisibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                ConversionFactorCanBeSetVisibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Chooses ConversionVisibility from IsDomesticCurrency, not from the model's IsDomestic
        /// flag that the factor field's visibility uses.
        /// </summary>
        private void SetVisibilities()
        {
            if (IsDomesticCurrency())
            {
                ConversionVisibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                ConversionVisibility = System.Windows.Visibility.Visible;
            }


        }

        #region Properties

        #region Visibility

        private System.Windows.Visibility mConversion_visibility;
        public System.Windows.Visibility ConversionVisibility
        {
            get { return mConversion_visibility; }
            set { mConversion_visibility = value; ThrowPropertyChangedEvent("ConversionVisibility"); }
        }

        private System.Windows.Visibility mConversion_factor_can_be_set_visibility;
        public System.Windows.Visibility ConversionFactorCanBeSetVisibility
        {
            get { return mConversion_factor_can_be_set_visibility; }
            set { mConversion_factor_can_be_set_visibility = value; ThrowPropertyChangedEvent("ConversionFactorCanBeSetVisibility"); }
        }

        #endregion

        private bool mIs_domestic;
        public bool IsDomestic
        {
            get { return mIs_domestic; }
            set { mIs_domestic = value; ThrowPropertyChangedEvent("IsDomestic"); }
        }

        private decimal mDomestic_currency_value;
        public decimal DomesticCurrencyValue
        {
            get { return mDomestic_currency_value; }
            set { mDomestic_currency_value = value; ThrowPropertyChangedEvent("DomesticCurrencyValue"); }
        }

        private decimal mForeign_currency_value;
        public decimal ForeignCurrencyValue
        {
            get { return mForeign_currency_value; }
            set { mForeign_currency_value = value; ThrowPropertyChangedEvent("ForeignCurrencyValue"); }
        }

        private string mName;
        public string Name
        {
            get { return mName; }
            set { mName = value; ThrowPropertyChangedEvent("Name"); }
        }

        private string mSymbol;
        public string Symbol
        {
            get { return mSymbol; }
            set { mSymbol = value; ThrowPropertyChangedEvent("Symbol"); }
        }

        /// <summary>
        /// Rate from foreign to domestic: domestic amount = foreign amount × factor. SetValues
        /// assigns it only from a ForeignCurrency model and otherwise leaves it unchanged.
        /// </summary>
        private decimal mConversion_factor;
        public decimal ConversionFactor
        {
            get { return mConversion_factor; }
            set { mConversion_factor = value; ThrowPropertyChangedEvent("ConversionFactor"); }
        }

        /// <summary>
        /// Derived view models such as CountableCurrencyVM hide this property with a more specific
        /// model type.
        /// </summary>
        public Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Currency Model { get; set; }
        /// <summary>
        /// Not filled in this class. CountableCurrencyVM hides it with its own lazily built list.
        /// </summary>
        public CurrencyUnitListVM Units { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// A null model is replaced by a new Currency. Name, Symbol and IsDomestic are copied, and
        /// ConversionFactor from the Factor of a foreign currency.
        /// </summary>
        public void SetValues(Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Currency pModel)
        {
            if (pModel == null)
            {
                pModel = new Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Currency();
            }

            Model = pModel;

            Name = pModel.Name;
            Symbol = pModel.Symbol;
            IsDomestic = pModel.IsDomestic;
            if (pModel is Common_Journal.JournalModels.StandardJournal.Current.General.Currency.ForeignCurrency foreignCurrency)
            {
                ConversionFactor = foreignCurrency.Factor;
            }
        }

        /// <summary>
        /// Writes Name, Symbol, IsDomestic and, for a foreign currency, the factor into the same
        /// model instance and returns it.
        /// </summary>
        public Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Currency ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Currency();
            }
            Model.Name = Name;
            Model.Symbol = Symbol;
            if (Model is Common_Journal.JournalModels.StandardJournal.Current.General.Currency.ForeignCurrency foreignCurrency)
            {
                foreignCurrency.Factor = ConversionFactor;
            }
            Model.IsDomestic = IsDomestic;
            return Model;
        }

        /// <summary>
        /// Stores the domestic amount and derives the foreign one. For example, factor 1.25 and
        /// domestic 50 give foreign 40. A factor of zero or below stops before the division and
        /// leaves ForeignCurrencyValue as it was.
        /// </summary>
        public void SetDomesticValue(decimal pValue)
        {
            DomesticCurrencyValue = pValue;


            var conversionFactor = ConversionFactor;

            var domesticValue = DomesticCurrencyValue;

            if (conversionFactor <= 0)
            {
                return;
            }
            var foreignValue = domesticValue / conversionFactor;


            ForeignCurrencyValue = foreignValue;

        }

        /// <summary>
        /// Inverse of SetDomesticValue. For example, foreign 40 with factor 1.25 gives domestic 50.
        /// A factor of zero or below leaves DomesticCurrencyValue unchanged, while the foreign
        /// amount is still stored.
        /// </summary>
        public void SetForeignValue(decimal pValue)
        {
            ForeignCurrencyValue = pValue;

            var conversionFactor = ConversionFactor;

            var foreignValue = ForeignCurrencyValue;

            if (conversionFactor <= 0)
            {
                return;
            }
            var domesticValue = foreignValue * conversionFactor;


            DomesticCurrencyValue = domesticValue;
        }

        #endregion

        private bool IsDomesticCurrency()
        {
            return false;
        }

        /// <summary>
        /// WPF controls that show this view model without a template display this name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
