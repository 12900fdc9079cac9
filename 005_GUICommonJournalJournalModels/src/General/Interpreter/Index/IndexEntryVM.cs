/*
 * Wraps one file index entry for display in the index list. SetValues stores the argument
 * unchanged, including null, and ToDataTransferObject returns that same instance.
 */
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Interpreter.Index
{
    public class IndexEntryVM : ABaseVM, IConvertableViewModel<IndexEntry>
    {
        public IndexEntryVM(IndexEntry pModel)
        {
            SetValues(pModel);
        }

        #region IConvertableViewModel

        public IndexEntry Model { get; set; }

        public void SetValues(IndexEntry pModel)
        {
            Model = pModel;
        }

        public IndexEntry ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
