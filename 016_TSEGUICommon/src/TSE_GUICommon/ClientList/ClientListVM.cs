/*
 * Mirrors a ClientList model as a bindable list of client ID strings. The refresh command
 * quick-connects to the owning TSE's model. When that connection attempt finishes with a positive
 * state, it asks the model for its active clients and rebuilds the list through SetValues. With no
 * owner or no owner model, refresh does nothing, and GetActiveClients would return an empty list.
 */
using CytaNex.ClientList;
using CytaNex.TSE;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.QuickConnect;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;
using TSE_GUICommon.SpecificTSE;

namespace TSE_GUICommon.ClientList
{
	public class ClientListVM : ListVM<string>, IConvertableViewModel<CytaNex.ClientList.ClientList>
	{
        /// <summary>
        /// TSE view model whose device model the refresh command connects to and queries; while it
        /// or its Model is null, refresh is a no-op.
        /// </summary>
        public ATSEVM Owner { get; set; }

        #region Constructors

	    public ClientListVM(CytaNex.ClientList.ClientList pModel)
		{
			SetValues(pModel);
		}

	    public ClientListVM()
	    {
	    }

	    public ClientListVM(ATSEVM pOwner)
	    {
	        Owner = pOwner;
	    }

        #endregion

        private RelayCommand mRefreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                // Created on first access and reused afterwards, so bindings always see the same
                // command instance.
                if (mRefreshCommand == null)
                {
                    mRefreshCommand = new RelayCommand(RefreshCommandExecute, RelayCommandCanExecute);
                }
                return mRefreshCommand;
            }
        }

        private void RefreshCommandExecute(object pObj)
        {
            #region Sanity

            if (Owner == null 
                || Owner.Model == null)
            {
                return;
            }

            #endregion

            QuickConnectTSEVM connectTseVm = new QuickConnectTSEVM(Owner.Model, null, true);
            connectTseVm.Connect();
            connectTseVm.ConnectionAttemptFinished += TSEConnectedHandler;
        }

        private void TSEConnectedHandler(object pSender, QuickConnectTSEVM.ConnectionAttemptFinishedEventArgs pArgs)
        {
            #region Sanity

            // A missing or negative result leaves the current list contents untouched.
            if (pArgs == null
                || pArgs.PositiveState == false)
            {
                return;
            }

            #endregion

            CytaNex.ClientList.ClientList clientList = GetActiveClients();
            SetValues(clientList);
        }

	    /// <summary>
	    /// Copies every ID from ListActiveClients().ClientIDs into a new ClientList; a null result
	    /// or null ID collection gives an empty list rather than null.
	    /// </summary>
	    private CytaNex.ClientList.ClientList GetActiveClients()
	    {
	        CytaNex.ClientList.ClientList result = new CytaNex.ClientList.ClientList();

            #region Sanity

            if (Owner == null
                || Owner.Model == null)
            {
                return result;
            }

            #endregion

            CytaNex.Commands.AdditionalCommands.ListRegisteredClients.ListRegisteredClientsResult listRegisteredClientsResult = Owner.Model.ListActiveClients();

            if (listRegisteredClientsResult != null
                && listRegisteredClientsResult.ClientIDs != null)
            {
                foreach (string id in listRegisteredClientsResult.ClientIDs)
                {
                    result.Add(id);
                }
            }

	        return result;
	    }

        /// <summary>
        /// Always enabled; the execute method does its own owner and model check instead.
        /// </summary>
        private bool RelayCommandCanExecute(object pObj)
        {
            return true;
        }

		public CytaNex.ClientList.ClientList Model { get; set; }

		/// <summary>
		/// A null argument is replaced by an empty ClientList, so Model is never null afterwards;
		/// the list is cleared first, so it ends up with exactly the model's entries, in order and
		/// including duplicates.
		/// </summary>
		public void SetValues(CytaNex.ClientList.ClientList pModel)
		{
			if (pModel == null) pModel = new CytaNex.ClientList.ClientList();
			Model = pModel;

            Clear();

			foreach (var client in pModel)
			{
				Add(client);
			}
		}

	    public CytaNex.ClientList.ClientList ToDataTransferObject()
	    {
	        // Returns the stored Model instance itself, so changes to it affect this view model's
	        // source.
	        return Model;
	    }
	}
}
