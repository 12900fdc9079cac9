/*
 * Presents a receipt header as display strings for a WPF view. SetValues copies date, time,
 * receipt number, clerk and free number out of a ReceiptHeader model into properties that call
 * ThrowPropertyChangedEvent when set. The model itself is kept and handed back unchanged by
 * ToDataTransferObject. The constructor stores the owning receipt view model and then calls
 * SetValues, which always leaves a model in place. Notes are built lazily from that model, and
 * SetNotesVisiblity shows or hides them.
 */
using System.Windows;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Notes;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.HeaderFooter
{
    public class ReceiptHeaderVM : ABaseVM, IConvertableViewModel<ReceiptHeader>
    {
        #region private fields

        private string mReceiptCaption;
        private string mReceiptNumber;
        private string mDate;
        private string mTime;
        private string mClerk;
        private string mNotesAsString;
        private Visibility mNotesVisibility;
        private AReceiptVM mOwner;

        private NoteListVM mNotes;

        #endregion
        #region private fields

        private string mFreeNumber;
        /// <summary>
        /// Starts as Visible, the enum's default value; SetValues only ever sets it to Collapsed,
        /// so the free number stays shown unless a model without one has been applied.
        /// </summary>
        private Visibility mFree_number_visibility;

        #endregion

        #region constructors

        public ReceiptHeaderVM(ReceiptHeader pModel, AReceiptVM pOwner)
        {
            mOwner = pOwner;
            SetValues(pModel);
        }
        #endregion

        public Visibility FreeNumberVisibility
        {
            get { return mFree_number_visibility; }
            set
            {
                mFree_number_visibility = value;
                ThrowPropertyChangedEvent("FreeNumberVisibility");
            }
        }
        
        /// <summary>
        /// Built from Model.Notes on first read; a later SetValues call does not rebuild it, so it
        /// keeps the notes of the model present at that first read.
        /// </summary>
        public NoteListVM Notes
        {
            get
            {
                if (mNotes == null)
                {
                    mNotes = new NoteListVM(Model.Notes);
                }
                return mNotes;
            }
            set
            {
                mNotes = value;
                ThrowPropertyChangedEvent("Notes");
            }
        }

        public string ReceiptCaption
        {
            get { return mReceiptCaption; }
            set
            {
                mReceiptCaption = value;
                ThrowPropertyChangedEvent("ReceiptCaption");
            }
        }

        public string Clerk
        {
            get { return mClerk; }
            set
            {
                mClerk = value;
                ThrowPropertyChangedEvent("Clerk");
            }
        }

        public string Date
        {
            get { return mDate; }
            set
            {
                mDate = value;
                ThrowPropertyChangedEvent("Date");
            }
        }

        public string Time
        {
            get { return mTime; }
            set
            {
                mTime = value;
                ThrowPropertyChangedEvent("Time");
            }
        }

        public string ReceiptNumber
        {
            get { return mReceiptNumber; }
            set
            {
                mReceiptNumber = value;
                ThrowPropertyChangedEvent("ReceiptNumber");
            }
        }

        public AReceiptVM Owner
        {
            get { return mOwner; }
            set { mOwner = value; }
        }

        public string FreeNumber
        {
            get { return mFreeNumber; }
            set
            {
                mFreeNumber = value;
                ThrowPropertyChangedEvent("FreeNumber");
            }
        }

        public ReceiptHeader Model { get; set; }

        /// <summary>
        /// A null model is replaced by an empty ReceiptHeader so the formatting below always has an
        /// instance. Date and time use the current culture's short formats, and the receipt number
        /// gets a leading #, so 42 becomes "#42".
        /// </summary>
        public void SetValues(ReceiptHeader pModel)
        {
            if (pModel == null)
            {
                pModel = new ReceiptHeader();
            }
            Model = pModel;

            Date = Model.EndDateTime.ToShortDateString();
            Time = Model.EndDateTime.ToShortTimeString();

            ReceiptNumber = "#" + Model.ReceiptNumber;

            // A missing clerk or a ClerkID of zero or less leaves Clerk as it was; otherwise the
            // clerk info's string form is prefixed with "Bed. ".
            if (Model.ClerkInfo != null && Model.ClerkInfo.ClerkID > 0)
            {
                Clerk = "Bed. " + Model.ClerkInfo;
            }

            // A FreeNumber of 7 shows "KV7"; zero or less collapses the free number display and
            // leaves FreeNumber unchanged.
            if (Model.FreeNumber > 0)
            {
                FreeNumber = "KV" + Model.FreeNumber;
            }
            else
            {
                FreeNumberVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hands back the stored model itself; edits to the display properties are not written into
        /// it.
        /// </summary>
        public ReceiptHeader ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new ReceiptHeader();
            }

            return Model;
        }

        /// <summary>
        /// Reading Notes here creates the note list if needed. Notes are made visible only when
        /// pVisible is true and at least one note exists; every other case hides them.
        /// </summary>
        public void SetNotesVisiblity(bool pVisible)
        {
            if (Notes != null)
            {
                if (pVisible && Notes.AnyItemsExist)
                {
                    Notes.SetVisible(true);
                }
                else
                {
                    Notes.SetInvisible();
                }
            }
        }
    }
}
