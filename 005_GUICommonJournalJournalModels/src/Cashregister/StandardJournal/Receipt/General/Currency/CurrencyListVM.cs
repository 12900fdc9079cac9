using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency {
  /// <summary>
  /// List of currency view models with one CurrencyVM for each currency in the model.
  /// </summary>
  public class CurrencyListVM : ListVM<CurrencyVM>, IConvertableViewModel<CurrencyList> {

    /// <summary>
    /// Konstruktor um CurrencyListVM aus dem Model zu erstellen.
    /// </summary>
    /// <param name="pModel"></param>
    public CurrencyListVM(CurrencyList pModel) {
      this.SetValues(pModel);
    }

    #region "IConvertableViewModel Members"

    /// <summary>
    /// The actual data model object.
    /// </summary>
    public CurrencyList Model {
      get; set;
    }

    /// <summary>
    /// Sets the objects properties based on the passed data transfer object.
    /// </summary>
    /// <param name="pModel">The data transfer object to base the ViewModel object on.</param>
    public void SetValues(CurrencyList pModel) {
      // A null model becomes an empty CurrencyList, so the list starts empty rather than failing.
      if ( pModel == null ) {
        pModel = new CurrencyList();
      }
      Model = pModel;
      // Items are appended without clearing first, so calling SetValues a second time duplicates
      // the entries.
      foreach (Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Currency r in Model) {
        CurrencyVM e = new CurrencyVM(r);
        Add(e);
      }
    }

    /// <summary>
    /// Converts the ViewModel back to its equivalent DTO.
    /// </summary>
    /// <returns>Returns the DTO.</returns>
    public CurrencyList ToDataTransferObject() {
      return Model;
    }
    #endregion "IConvertableViewModel Members"
  }
}
