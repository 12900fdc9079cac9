using CytaNex.Commands.AdditionalCommands.GetOpenTransactions;
using CytaNex.OpenTransansactionList;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;
using TSE_GUICommon.SpecificTSE;

namespace TSE_GUICommon.OpenTransactions
{
    /// <summary>
    /// The numbers of the transactions still open on the owner's device, read by RefreshCommand.
    /// </summary>
    public class OpenTransactionsVM : ListVM<long>, IConvertableViewModel<Transactions>
    {
        private RelayCommand mRefreshCommand;

        public OpenTransactionsVM(ATSEVM pOwner)
        {
            Owner = pOwner;
        }

        public ATSEVM Owner { get; set; }

        public RelayCommand RefreshCommand => mRefreshCommand ?? (mRefreshCommand = new RelayCommand(RefreshCommandExecute));

        private void RefreshCommandExecute(object pObj)
        {
            Refresh();
        }

        /// <summary>
        /// Asks the device for its open transactions. Without an owner device, or when the device
        /// reports no list, the items stay as they are.
        /// </summary>
        public void Refresh()
        {
            if (Owner == null || Owner.Model == null)
            {
                return;
            }

            GetOpenTransactionsResult result = Owner.Model.GetOpenTransactions(new GetOpenTransactionsParameter());
            if (result != null && result.TransactionIDs != null)
            {
                SetValues(new Transactions(result));
            }
        }

        public Transactions Model { get; set; }

        public void SetValues(Transactions pModel)
        {
            Model = pModel ?? new Transactions();
            Clear();
            foreach (Transaction transaction in Model)
            {
                Add(transaction.TransactionID);
            }
        }

        public Transactions ToDataTransferObject()
        {
            return Model;
        }
    }
}
