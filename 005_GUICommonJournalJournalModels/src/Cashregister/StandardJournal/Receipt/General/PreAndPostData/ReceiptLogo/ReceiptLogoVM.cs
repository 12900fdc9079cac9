using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Logo;
using GUI_Common_Journal.Common;
using System.Drawing;
using GUI_Common_Journal.Helper;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.PreAndPostData.ReceiptLogo {

  /// <summary>
  /// View model for a receipt logo, loaded from the LogoType and Name held in the model.
  /// </summary>
  public class ReceiptLogoVM : ALogoVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Logo.ReceiptLogo> {

    /// <summary>
    /// Konstruktor um ReceiptLogoVM aus dem Model zu erstellen.
    /// </summary>
    /// <param name="pModel"></param>
    public ReceiptLogoVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Logo.ReceiptLogo pModel) {
      this.SetValues(pModel);
    }

    #region "IConvertableViewModel Members"
    /// <summary>
    /// The actual data model object.
    /// </summary>
    public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Logo.ReceiptLogo Model {
      get; set;
    }

    /// <summary>
    /// Sets the objects properties based on the passed data transfer object.
    /// </summary>
    /// <param name="pModel">The data transfer object to base the ViewModel object on.</param>
    public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Logo.ReceiptLogo pModel) {
      // A null model becomes an empty ReceiptLogo. With an empty Name the logo is hidden instead
      // of loaded.
      if ( pModel == null ) {
        pModel = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Logo.ReceiptLogo();
      }
      Model = pModel;
      if (!string.IsNullOrEmpty(Model.Name)) {
        System.Drawing.Bitmap lLogo = null;

        // Name is read as a URI for Weblink and as a file string for PathFile. Any other LogoType
        // throws, so a new type must be handled here.
        if (Model.LogoType == Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Logo.LogoType.Uri) {
          lLogo = ImageHelper.Uri2Bitmap(new Uri(Model.Name));
        } else if (Model.LogoType == Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Logo.LogoType.File) {
          lLogo = ImageHelper.String2Bitmap(Model.Name);
        } else {
          throw new NotImplementedException("LogoType not implemented");
        }
        // Every logo is resized to 100 by 150 before display, whatever the source size.
        lLogo = ImageHelper.ResizeImage(lLogo, 100, 150);
        SetLogo(lLogo);
        // Returns early so a loaded logo is not also hidden by the SetInvisible call below.
        return;
      }
      SetInvisible();
    }

    /// <summary>
    /// Converts the ViewModel back to its equivalent DTO.
    /// </summary>
    /// <returns>Returns the DTO.</returns>
    public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Logo.ReceiptLogo ToDataTransferObject() {
      return Model;
    }
    #endregion "IConvertableViewModel Members"
  }
}
