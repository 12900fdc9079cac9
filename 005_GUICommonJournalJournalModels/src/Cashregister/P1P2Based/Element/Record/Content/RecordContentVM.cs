/*
 * View model for a record's content, a RecordContent enumerated as strings, shown either as one
 * string or as numbered lines. SetValues and ToDataTransferObject put an empty RecordContent in
 * place of a null model, so the readers here normally have a model to read. Lines is built once
 * from the model and then cached.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using System.Collections.ObjectModel;

namespace GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Element.Record.Content
{
    public class RecordContentVM : ABaseVM, IConvertableViewModel<RecordContent>
    {
        /// <summary>
        /// Cache for Lines, filled on the first read and not rebuilt when Model changes.
        /// </summary>
        private ObservableCollection<string> mLines;

        #region [...ctor...]

        public RecordContentVM(RecordContent pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region [...methods...]

        public string AsString
        {
            get
            {
                // Gives the same text as ToString, and an empty string when there is no model.
                if (Model != null) return Model.ToString();
                return "";
            }
        }

        public ObservableCollection<string> Lines
        {
            get
            {
                if (mLines == null)
                {
                    mLines = new ObservableCollection<string>();
                    // Numbering starts at 0: the lines "A" and "B" become "[0] A" and "[1] B".
                    int counter = 0;
                    // With no model the empty collection is returned and stays cached, so later
                    // reads stay empty even after a model is set.
                    if (Model == null) return mLines;
                    foreach (string i in Model)
                    {
                        mLines.Add("[" + counter++ + "] " + i);
                    }
                }
                return mLines;
            }
            set
            {
                mLines = value;
                // Only assignment raises the change notice; filling the cache in the getter raises
                // none.
                ThrowPropertyChangedEvent("Lines");
            }
        }

        #endregion

        #region IConvertableViewModel<RecordContent> Members

        public RecordContent Model
        {
            get;
            set;
        }

        public void SetValues(RecordContent pModel)
        {
            if (pModel == null)
            {
                // An empty RecordContent is used in place of null, so AsString, Lines and ToString
                // have content to read.
                pModel = new RecordContent();
            }
            Model = pModel;
        }

        public RecordContent ToDataTransferObject()
        {
            if (Model == null)
            {
                // Model can still be null if it was assigned through the property, so the caller
                // is given an empty object rather than null.
                Model = new RecordContent();
            }
            return Model;
        }

        #endregion

        public override string ToString()
        {
            if (Model != null)
            {
                return Model.ToString();
            }
            return "";
        }
    }
}
