/*
 * Wraps the head part of a Sam4POS journal entry for display, storing the given model in Model and
 * returning that same instance from ToDataTransferObject.
 */
using Common_Journal.JournalModels.Sam4POS.Entries.Head;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Sam4POS.Entries.Head
{
    public class HeadVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Sam4POS.Entries.Head.Head>
    {
        #region Constructor

        public HeadVM(Common_Journal.JournalModels.Sam4POS.Entries.Head.Head pModel)
        {
            SetValues(pModel);
        }
        #endregion

        #region Implementation of IConvertableViewModel<Head>

        public Common_Journal.JournalModels.Sam4POS.Entries.Head.Head Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Sam4POS.Entries.Head.Head pModel)
        {
            Model = pModel;
        }

        public Common_Journal.JournalModels.Sam4POS.Entries.Head.Head ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
