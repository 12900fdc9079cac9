/*
 * Base view model for the text lines and the logo that come before or after a receipt body, shared
 * by the pre-data and post-data subclasses. SetValues stores the model and appends its text lines
 * to TextLines. The logo view model is built only when Graphical is first read, from the model's
 * Logo. A null model is replaced by an empty PreDataInformation, whichever subclass is being
 * built.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.PostPreDataInformation;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.PreAndPostData.ReceiptLogo;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.PreAndPostData {

  public abstract class APrePostDataInformationVM : ABaseVM, IConvertableViewModel<APostPreDataInformation> {
    private ObservableCollection<string> mTextLines;

    private ALogoVM mGraphical;

    /// <summary>
    /// Text lines suchas P, F
    /// </summary>
    public ObservableCollection<string> TextLines {
      get {
        if ( this.mTextLines == null ) {
          this.mTextLines = new ObservableCollection<string>();
        }

        return this.mTextLines;
      }
      set {
        this.mTextLines = value;
        this.ThrowPropertyChangedEvent("TextLines");
      }
    }

    /// <summary>
    /// Bitmap logo
    /// </summary>
    public ALogoVM Graphical {
      get {
        if ( this.mGraphical == null ) {
          // Model.Logo is read on first access, so Model must already be set, which the
          // constructor ensures through SetValues.
          this.mGraphical = new ReceiptLogoVM(this.Model.Logo);
        }

        return this.mGraphical;
      }
      set {
        this.mGraphical = value;
        this.ThrowPropertyChangedEvent("Graphical");
      }
    }

    #region "Constructor"

    protected APrePostDataInformationVM(APostPreDataInformation pModel) {
      this.SetValues(pModel);
    }

    #endregion "Constructor"

    #region "Functions"

    public void AddTextLine(string pLine) {
      if ( this.TextLines == null ) {
        this.TextLines = new ObservableCollection<string>();
      }
      this.TextLines.Add(pLine);
    }

    public void AddTextLines(List<string> pLine) {
      if ( this.TextLines == null ) {
        this.TextLines = new ObservableCollection<string>();
      }
      // A null list adds nothing, and each entry, including null or repeated strings, is appended
      // in order.
      if ( pLine != null ) {
        foreach ( string s in pLine ) {
          this.TextLines.Add(s);
        }
      }
    }

    #endregion "Functions"
    #region "IConvertableViewModel Members"
    public APostPreDataInformation Model {
      get; set;
    }

    public void SetValues(APostPreDataInformation pModel) {
      if ( pModel == null ) {
        pModel = new PreDataInformation();
      }

      this.Model = pModel;

      // Lines are appended, not replaced, so a second SetValues call adds the new model's lines
      // after the old ones.
      AddTextLines(pModel.TextLines);
    }

    public APostPreDataInformation ToDataTransferObject() {
      return Model;
    }
    #endregion "IConvertableViewModel Members"
  }
}
