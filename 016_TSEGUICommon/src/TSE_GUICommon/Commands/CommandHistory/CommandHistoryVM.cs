/*
 * Shows a TSE's command history as a command list that belongs to an ATSEVM owner. The refresh
 * command reloads the list from the owner's current model each time it runs. SetValues empties the
 * list, stores the history as the typed Model, and adds each command again in the order the
 * history enumerates them.
 */
using CytaNex.Commands;
using CytaNex.Commands.General;
using TSE_GUICommon.General;
using TSE_GUICommon.SpecificTSE;

namespace TSE_GUICommon.Commands.CommandHistory
{
    public class CommandHistoryVM : CommandListVM, IConvertableViewModel<CytaNex.Commands.CommandHistory.CommandHistory>
    {
        public CommandHistoryVM(CommandList pModel, ATSEVM pOwner) : base(pModel, pOwner)
        {
            Owner = pOwner;
            // The base constructor fills the list but sets only the base Model.
            Model = pModel as CytaNex.Commands.CommandHistory.CommandHistory;
        }

        private RelayCommand mRefreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                if(mRefreshCommand == null)
                {
                    mRefreshCommand = new RelayCommand(this.RefreshCommandExecute, this.RefreshCommandCanExecute);
                }
                return mRefreshCommand;
            }
        }

        private void RefreshCommandExecute(object obj)
        {
            // Reads Owner.Model.CommandHistory at execution time, so a refresh picks up any
            // history object the owner now holds.
            SetValues(Owner.Model.CommandHistory);
        }

        private bool RefreshCommandCanExecute(object obj)
        {
            return true;
        }

        public CytaNex.Commands.CommandHistory.CommandHistory Model { get; set; }

        public void SetValues(CytaNex.Commands.CommandHistory.CommandHistory pModel)
        {
            // The list is cleared first, so repeated refreshes do not duplicate entries. A null
            // history leaves the list empty.
            Clear();
            Model = pModel;
            if (pModel != null)
            {
                foreach (ACommand t in pModel)
                {
                    Add(t);
                }
            }
        }

        public CytaNex.Commands.CommandHistory.CommandHistory ToDataTransferObject()
        {
            return Model;
        }
    }
}
