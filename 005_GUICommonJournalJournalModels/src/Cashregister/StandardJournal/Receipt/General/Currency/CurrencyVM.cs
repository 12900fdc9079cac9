/*
 * Wraps one currency model for WPF binding and converts an amount entered in either domestic or
 * foreign units into the other, using the conversion factor. SetValues copies the name, symbol and
 * domestic flag into change-notifying properties, and copies the factor only for foreign-currency
 * models. ToDataTransferObject writes those same fields back into the held model and returns it.
 * The entered amounts live only in this object and are never copied to the model. Every property
 * setter raises a change event under its own name, even when the new value equals the old one.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency.List;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency {
  public class CurrencyVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Currency> {

    private string mName;

    private string mSymbol;

    /// <summary>
    /// Stays 0 unless the model is a ForeignCurrency, and a 0 makes both conversion methods stop
    /// after storing the typed amount.
    /// </summary>
    private decimal mConversion_factor;

    private decimal mForeign_currency_value;

    private decimal mDomestic_currency_value;

    /// <summary>
    /// Visibility.Visible is the enum's zero value, so the visibility fields read as Visible until
    /// they are assigned.
    /// </summary>
    private Visibility mConversion_visibility;

    private bool mIs_domestic;

    private Visibility mConversion_factor_can_be_set_visibility;

    /// <summary>
    /// SetValues must run first because it sets Model, replacing a null argument with a new
    /// Currency, so the IsDomestic check below always has an object to read.
    /// </summary>
    public CurrencyVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Currency pModel) {
      this.SetValues(pModel);
      this.SetVisibilities();
      if ( Model.IsDomestic ) {
        // Hidden, unlike Collapsed, still reserves the control's layout space while not drawing
        // it.
        ConversionFactorCanBeSetVisibility = Visibility.Hidden;
      }
      else {
        ConversionFactorCanBeSetVisibility = Visibility.Visible;
      }
    }

    private void SetVisibilities() {
      if (IsDomesticCurrency()) {
        ConversionVisibility = Visibility.Collapsed;
      } else {
        ConversionVisibility = Visibility.Visible;
      }
      return;
    }

    public Visibility ConversionVisibility {
      get {
        return this.mConversion_visibility;
      }
      set {
        this.mConversion_visibility = value;
        ThrowPropertyChangedEvent("ConversionVisibility");
      }
    }

    public Visibility ConversionFactorCanBeSetVisibility {
      get {
        return this.mConversion_factor_can_be_set_visibility;
      }
      set {
        this.mConversion_factor_can_be_set_visibility = value;
        ThrowPropertyChangedEvent("ConversionFactorCanBeSetVisibility");
      }
    }

    public bool IsDomestic {
      get {
        return this.mIs_domestic;
      }
      set {
        this.mIs_domestic = value;
        ThrowPropertyChangedEvent("IsDomestic");
      }
    }

    public decimal DomesticCurrencyValue {
      get {
        return this.mDomestic_currency_value;
      }
      set {
        this.mDomestic_currency_value = value;
        ThrowPropertyChangedEvent("DomesticCurrencyValue");
      }
    }

    public decimal ForeignCurrencyValue {
      get {
        return this.mForeign_currency_value;
      }
      set {
        this.mForeign_currency_value = value;
        ThrowPropertyChangedEvent("ForeignCurrencyValue");
      }
    }

    public string Name {
      get {
        return this.mName;
      }
      set {
        this.mName = value;
        ThrowPropertyChangedEvent("Name");
      }
    }

    public string Symbol {
      get {
        return this.mSymbol;
      }
      set {
        this.mSymbol = value;
        ThrowPropertyChangedEvent("Symbol");
      }
    }

    public decimal ConversionFactor {
      get {
        return this.mConversion_factor;
      }
      set {
        this.mConversion_factor = value;
        ThrowPropertyChangedEvent("ConversionFactor");
      }
    }

    /// <summary>
    /// Valuefunctionality
    /// </summary>
    /// <param name="pValue"></param>
    public void SetDomesticValue(decimal pValue) {
      // The typed amount is stored first, so it is kept even when the conversion below is skipped.
      DomesticCurrencyValue = pValue;
      decimal lValueOfForeignCurrency;
      decimal lConvertfactor = ConversionFactor;
      decimal lConversionValue = DomesticCurrencyValue;
      // A factor of zero or below is not used, so the foreign value keeps its previous content.
      // Example: factor 1.25 and domestic 10 give foreign 10 / 1.25 = 8.
      if ( lConvertfactor <= 0M ) {
        return;
      }
      lValueOfForeignCurrency = lConversionValue / lConvertfactor;
      ForeignCurrencyValue = lValueOfForeignCurrency;
    }

    public void SetForeignValue(decimal pValue) {
      ForeignCurrencyValue = pValue;
      decimal lValueOfDomesticCurrency;
      decimal lConvertfactor = ConversionFactor;
      decimal lConversionValue = ForeignCurrencyValue;
      if ( lConvertfactor <= 0M ) {
        return;
      }
      // This is the inverse of SetDomesticValue: foreign 8 with factor 1.25 gives domestic 10, and
      // a factor of 0 or less leaves the domestic value untouched.
      lValueOfDomesticCurrency = lConversionValue * lConvertfactor;
      DomesticCurrencyValue = lValueOfDomesticCurrency;
    }

    private bool IsDomesticCurrency() {
      return false;
    }

    /// <summary>
    /// WPF shows an object that has no data template through ToString, so such a list shows the
    /// currency name.
    /// </summary>
    public override string ToString() {
      return this.Name;
    }

    #region "IConvertableViewModel Members"

    /// <summary>
    /// The actual data model object.
    /// </summary>
    public Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Currency Model {
      get; set;
    }

    public CurrencyUnitListVM Units { get; set; }

    /// <summary>
    /// Sets the objects properties based on the passed data transfer object.
    /// </summary>
    /// <param name="pModel">The data transfer object to base the ViewModel object on.</param>
    public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Currency pModel) {
      if ( pModel == null ) {
        pModel = new Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Currency();
      }
      Model = pModel;
      Name = pModel.Name;
      Symbol = pModel.Symbol;
      IsDomestic = pModel.IsDomestic;
      // Only a ForeignCurrency carries a factor, so for any other model ConversionFactor keeps its
      // previous value.
      if ( pModel is Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.ForeignCurrency lForeign ) {
        ConversionFactor = lForeign.Factor;
      }
    }

    /// <summary>
    /// Converts the ViewModel back to its equivalent DTO.
    /// </summary>
    /// <returns>Returns the DTO.</returns>
    public Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Currency ToDataTransferObject() {
      // The constructor normally sets Model, but the public setter allows null, so a fresh
      // Currency is created in that case.
      if ( Model == null ) {
        Model = new Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Currency();
      }
      Model.Name = Name;
      Model.Symbol = Symbol;
      // A non-foreign model receives no factor, and neither DomesticCurrencyValue nor
      // ForeignCurrencyValue is written back.
      if ( Model is Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.ForeignCurrency lForeign ) {
        lForeign.Factor = ConversionFactor;
      }
      Model.IsDomestic = IsDomestic;

      return Model;
    }

    #endregion "IConvertableViewModel Members"
  }
}
