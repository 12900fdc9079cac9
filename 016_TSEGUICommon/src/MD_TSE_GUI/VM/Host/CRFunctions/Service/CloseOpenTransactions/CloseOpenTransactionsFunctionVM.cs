/*
 * Service-mode view model with one command that runs CloseOpenTransactions() on behalf of the
 * owning ServiceModeVM. The command is created on first access and can always run.
 */
using System;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Service.CloseOpenTransactions
{
    public partial class CloseOpenTransactionsFunctionVM : ABaseVM
    {
        private RelayCommand mCloseOpenTransactionsCommand;

        public ServiceModeVM Owner
        {
            get;
            set;
        }

        public CloseOpenTransactionsFunctionVM(ServiceModeVM pOwner)
        {
            Owner = pOwner;
        }

        /// <summary>
        /// Built once on first read and then reused, so every binding gets the same command
        /// instance.
        /// </summary>
        public RelayCommand CloseOpenTransactionsCommand
        {
            get
            {
                if (mCloseOpenTransactionsCommand == null)
                {
                    mCloseOpenTransactionsCommand = new RelayCommand(CloseOpenTransactionsExecute, CloseOpenTransactionsCanExecute);
                }

                return mCloseOpenTransactionsCommand;
            }
        }

        private void CloseOpenTransactionsExecute(Object obj)
        {
            CloseOpenTransactions();
        }

        /// <summary>
        /// Returns true unconditionally, because the command has no gating state.
        /// </summary>
        private bool CloseOpenTransactionsCanExecute(Object obj)
        {
            return true;
        }

    }
}
