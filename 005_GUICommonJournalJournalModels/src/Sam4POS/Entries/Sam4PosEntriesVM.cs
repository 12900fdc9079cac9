/*
 * Shows Sam4POS journal entries 30 at a time, wrapping each entry of the current page in a
 * Sam4PosEntryVM. The constructor stores the model and loads the first page itself. Later pages go
 * through the InitViewModel override, which builds a fresh Items collection for each page.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Sam4POS.Entries;
using Common_Journal.JournalModels.Sam4POS.Entries;
using GUI_Common_Journal.JournalModels.Sam4POS.Entries.Head;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Sam4POS.Entries
{
    public class Sam4PosEntriesVM : PagedListVM<Sam4PosEntryVM>, IConvertableViewModel<Sam4POSJournalEntries>
    {
        #region Constructor

        public Sam4PosEntriesVM(Sam4POSJournalEntries pModel)
            :base(30, pModel.Count)
        {
            SetValues(pModel);
            // Loads the first page directly: 45 entries give indexes 0 to 29, and 0 entries give
            // an end of -1, so the loop adds nothing.
            InitViewModel(0, Math.Min(30, pModel.Count) - 1);
        }

        #endregion

        #region Implementation of IConvertableViewModel<Sam4POSJournalEntries>

        public Sam4POSJournalEntries Model { get; set; }

        public void SetValues(Sam4POSJournalEntries pModel)
        {
            Model = pModel;
        }

        public Sam4POSJournalEntries ToDataTransferObject()
        {
            return Model;
        }

        #endregion

        #region Overrides of PagedListVM

        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            // Assigns a new collection instead of clearing the old one, so bindings see a replaced
            // Items object.
            Items = new ObservableCollection<Sam4PosEntryVM>();

            for (int i = pStartIndex; i <= pEndIndex; i++)
            {
                ASam4POSJournalEntry sam4PosJournalEntry = Model[i];
                Add(new Sam4PosEntryVM(sam4PosJournalEntry));
            }
        }

        #endregion
    }
}
