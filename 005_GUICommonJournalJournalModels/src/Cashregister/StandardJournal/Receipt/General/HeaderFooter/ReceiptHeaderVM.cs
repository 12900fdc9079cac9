/*
 * Turns a receipt header model into display strings: date and time in the current culture's short
 * formats, a prefixed receipt number, an optional clerk line and an optional free number. Notes
 * are wrapped lazily in a NoteListVM built from the model's note list. SetNotesVisibility shows
 * the notes only when asked to and when at least one note exists. Data flows one way here, because
 * ToDataTransferObject returns the held model without copying any display value back.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Notes;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.HeaderFooter {
  public class ReceiptHeaderVM : ABaseVM, IConvertableViewModel<ReceiptHeader> {
    private string mReceiptCaption;

    private string mReceiptNumber;

    private string mDate;

    private string mTime;

    private string mClerk;

    private string mNotesAsString;

    private Visibility mNotesVisibility;

    private NoteListVM mNotes;

    private string mFreeNumber;

    private Visibility mFree_number_visibility;

    public AReceiptVM Owner {
      get; set;
    }

    public ReceiptHeaderVM(ReceiptHeader pModel, AReceiptVM pOwner) {
      this.Owner = pOwner;
      this.SetValues(pModel);
    }

    public System.Windows.Visibility FreeNumberVisibility {
      get {
        return this.mFree_number_visibility;
      }
      set {
        this.mFree_number_visibility = value;
        this.ThrowPropertyChangedEvent("FreeNumberVisibility");
      }
    }

    public NoteListVM Notes {
      get {
        if ( this.mNotes == null ) {
          // The list is built on first read from the notes of the model held at that moment, and a
          // later SetValues with another model does not rebuild it.
          this.mNotes = new NoteListVM(Model.Notes);
        }

        return this.mNotes;
      }
      set {
        this.mNotes = value;
        this.ThrowPropertyChangedEvent("Notes");
      }
    }

    public string ReceiptCaption {
      get {
        return this.mReceiptCaption;
      }
      set {
        this.mReceiptCaption = value;
        this.ThrowPropertyChangedEvent("ReceiptCaption");
      }
    }

    public string Clerk {
      get {
        return this.mClerk;
      }
      set {
        this.mClerk = value;
        this.ThrowPropertyChangedEvent("Clerk");
      }
    }

    public string Date {
      get {
        return this.mDate;
      }
      set {
        this.mDate = value;
        this.ThrowPropertyChangedEvent("Date");
      }
    }

    public string Time {
      get {
        return this.mTime;
      }
      set {
        this.mTime = value;
        this.ThrowPropertyChangedEvent("Time");
      }
    }

    public string ReceiptNumber {
      get {
        return this.mReceiptNumber;
      }
      set {
        this.mReceiptNumber = value;
        this.ThrowPropertyChangedEvent("ReceiptNumber");
      }
    }

    public string FreeNumber {
      get {
        return this.mFreeNumber;
      }
      set {
        this.mFreeNumber = value;
        this.ThrowPropertyChangedEvent("FreeNumber");
      }
    }

    public ReceiptHeader Model {
      get; set;
    }

    public void SetValues(ReceiptHeader pModel) {
      if ( pModel == null ) {
        pModel = new ReceiptHeader();
      }

      this.Model = pModel;
      this.Date = Model.DateTime.ToShortDateString();
      this.Time = Model.DateTime.ToShortTimeString();
      // Example: receipt number 42 gives "#42".
      this.ReceiptNumber = "#" + Model.ReceiptNumber.ToString();
      // Without clerk info, or with a clerk id of 0 or less, Clerk stays null.
      if ( Model.ClerkInfo != null && Model.ClerkInfo.ClerkID > 0 ) {
        this.Clerk = "Bed. " + Model.ClerkInfo?.ToString();
      }
      // Example: free number 7 gives "KV7". When a number is set, FreeNumberVisibility is not
      // touched and keeps its default, Visible; otherwise it is collapsed below.
      if ( Model.FreeNumber > 0 ) {
        this.FreeNumber = "KV" + Model.FreeNumber.ToString();
      }
      else {
        this.FreeNumberVisibility = Visibility.Collapsed;
      }
    }
    public ReceiptHeader ToDataTransferObject() {
      if ( Model == null ) {
        Model = new ReceiptHeader();
      }
      return Model;
    }

    public void SetNotesVisibility(bool pVisible) {
      if ( Notes != null ) {
        // The notes are shown only when both the request and at least one note are present; in
        // every other case the list is hidden.
        if ( pVisible && Notes.AnyItemsExist ) {
          Notes.SetVisible(true);
        } else {
          Notes.SetInvisible();
        }
      }
    }
  }
}
