/*
 * Wraps one P1P2BasedRecord for display, building its notes, classification, content, data origin
 * and byte views lazily on first read and caching them. Each lazy getter returns null while Model
 * is null, and creating a view on first read raises no PropertyChanged; only the setters notify.
 * SetValues and the constructor just store the model. ToDataTransferObject hands back that same
 * instance, so nothing is copied back here from the child view models.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using CytaNex.Helper.ByteList;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Notes;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;
using GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Element.Record.Content;
using TSE_GUICommon.General.ByteList;

namespace GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Element.Record
{
    public class P1P2BasedRecordVM : ABaseVM, IConvertableViewModel<P1P2BasedRecord>
    {
        private RecordContentVM mContent;
        private RecordClassificationVM mClassification;
        private ByteListVM mByteList;
        private NoteListVM mNotes;
        /// <summary>
        /// Starts Collapsed from the constructor and changes only when Notes is read or this setter
        /// is called.
        /// </summary>
        private Visibility mNotesExistsVisibility;
        private DataOriginInfoVM mDataOriginInfo;
        public Visibility NotesExistsVisibility
        {
            get { return mNotesExistsVisibility; }
            set
            {
                mNotesExistsVisibility = value;
                ThrowPropertyChangedEvent("NotesExistsVisibility");
            }
        }

        public NoteListVM Notes
        {
            get
            {
                // Reading Notes also refreshes NotesExistsVisibility: Visible when the list has
                // any items, otherwise Collapsed. The indicator therefore stays Collapsed until
                // Notes has been read once.
                if (mNotes == null && Model != null)
                    mNotes = new NoteListVM(Model.Notes);
                if (mNotes != null)
                    NotesExistsVisibility = mNotes.AnyItemsExist ? Visibility.Visible : Visibility.Collapsed;
                return mNotes;
            }
            set
            {
                mNotes = value;
                ThrowPropertyChangedEvent("Notes");
            }
        }
        
        public RecordClassificationVM Classification
        {
            get
            {
                if (mClassification == null && Model != null)
                    mClassification = new RecordClassificationVM(Model.Classification);
                return mClassification;
            }
            set
            {
                mClassification = value;
                ThrowPropertyChangedEvent("Classification");
            }
        }

        public RecordContentVM Content
        {
            get
            {
                if (mContent == null && Model != null)
                    mContent = new RecordContentVM(Model.Content);
                return mContent;
            }
            set
            {
                mContent = value;
                ThrowPropertyChangedEvent("Content");
            }
        }

        public DataOriginInfoVM DataOriginInfo
        {
            get
            {
                if (mDataOriginInfo == null && Model != null)
                    mDataOriginInfo = new DataOriginInfoVM(Model.DataOrigin);
                return mDataOriginInfo;
            }
            set
            {
                mDataOriginInfo = value;
                ThrowPropertyChangedEvent("DataOriginInfo");
            }
        }

        public ByteListVM ByteList
        {
            get
            {
                // Needs PlainBytes to be set; otherwise the getter returns null and tries again on
                // a later read.
                if (mByteList == null && Model != null && Model.PlainBytes != null)
                {
                    var fByteList = new ByteList(Model.PlainBytes.ToArray());

                    mByteList = new ByteListVM(fByteList);

                    // Positions 0 and 1 are marked OrangeRed. The following calls then mark every
                    // byte equal to 0x00 CornflowerBlue and every byte equal to 0x09 Yellow.
                    var fColorIndexes = new List<int>
                        { 0, 1 };
                    mByteList.SetColorByIndexes(fColorIndexes, Colors.OrangeRed);

                    var fColorValues = new ByteList { 0x00 };
                    mByteList.SetColorByValues(fColorValues, Colors.CornflowerBlue);

                    fColorValues = new ByteList { 0x09 };
                    mByteList.SetColorByValues(fColorValues, Colors.Yellow);
                }

                return mByteList;
            }
            set
            {
                mByteList = value;
                ThrowPropertyChangedEvent("ByteList");
            }
        }

        public P1P2BasedRecordVM(P1P2BasedRecord pModel)
        {
            SetValues(pModel);

            // Set after SetValues, so a new record starts with the notes indicator hidden until
            // Notes is read.
            NotesExistsVisibility = Visibility.Collapsed;
        }

        public P1P2BasedRecord Model { get; set; }

        /// <summary>
        /// Only replaces Model; child view models already cached from an earlier model are not
        /// rebuilt.
        /// </summary>
        public void SetValues(P1P2BasedRecord pModel)
        {
            Model = pModel;
        }

        public P1P2BasedRecord ToDataTransferObject()
        {
            return Model;
        }
    }
}
