/*
 * Wraps one Sam4POS journal entry for display. SetValues stores the model and takes a snapshot of
 * its text into PlainData. Type and Head are derived from the model on first read and then cached,
 * and each setter raises a property change. ToString falls back to the model's text whenever a
 * model is present.
 */
using System;
using GUI_Common_Journal.JournalModels.Sam4POS.Entries;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Sam4POS.Entries;
using GUI_Common_Journal.JournalModels.Sam4POS.Entries.Head;

namespace GUI_Common_Journal.JournalModels.Sam4POS.Entries
{
    public class Sam4PosEntryVM : ABaseVM, IConvertableViewModel<ASam4POSJournalEntry>
    {
        #region Constructor

        public Sam4PosEntryVM(ASam4POSJournalEntry pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region Implementation of IConvertableViewModel<ASam4POSJournalEntry>
        /// <summary>
        /// Cached type label; an empty or null value is recomputed on the next read.
        /// </summary>
        private string mType;

        /// <summary>
        /// Returns the runtime class name of the model, such as the name of a concrete subclass of
        /// ASam4POSJournalEntry, or "unknown Type" when there is no model.
        /// </summary>
        public string Type
        {
            get
            {
                if (String.IsNullOrEmpty(mType))
                {
                    if (Model != null)
                    {
                        mType = Model.GetType().Name;
                    }
                    else
                    {
                        mType = "unknown Type";
                    }
                }
                return mType;
            }
            set
            {
                mType = value;
                ThrowPropertyChangedEvent("Type");
            }
        }

        private HeadVM mHead;

        /// <summary>
        /// Built from Model.Head on first read, so a model must be set before Head is read.
        /// </summary>
        public HeadVM Head
        {
            get
            {
                if (mHead == null)
                {
                    mHead = new HeadVM(Model.Head);
                }
                return mHead;
            }
            set
            {
                mHead = value;
                ThrowPropertyChangedEvent("Head");
            }
        }
        private string mPlain_data;

        public string PlainData
        {
            get { return mPlain_data; }
            set
            {
                mPlain_data = value;
                ThrowPropertyChangedEvent("PlainData");
            }
        }


        public ASam4POSJournalEntry Model { get; set; }

        public void SetValues(ASam4POSJournalEntry pModel)
        {
            Model = pModel;
            // PlainData is a snapshot taken here, and pModel must not be null because its ToString
            // is called.
            PlainData = Model.ToString();
        }

        public ASam4POSJournalEntry ToDataTransferObject()
        {
            return Model;
        }

        #endregion

        #region Overrides of Object

        public override string ToString()
        {
            if (Model != null)
            {
                return Model.ToString();
            }
            return base.ToString();
        }

        #endregion
    }
}
