using CytaNex.Commands.ComposedCommands.Connect;
using MD_TSE_GUI.VM.Host.CRFunctions.Service.CloseOpenTransactions;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Service.TSEUtilityMenu
{
    public partial class TSEUtilityMenuVM
    {
        public CloseOpenTransactionsFunctionVM CloseOpenTransactionsFunction =>
            mCloseOpenTransactionsFunction ?? (mCloseOpenTransactionsFunction = new CloseOpenTransactionsFunctionVM(Owner.ServiceMode));

        /// <summary>
        /// Sets the device clock to the host clock: connecting sets the device time. Only a
        /// successful connection counts as the last sync.
        /// </summary>
        private void DoTimeSync()
        {
            TSEConnectFunctionVM.TryConnectToTSE();
            ConnectCommandResult result = TSEConnectFunctionVM.Result?.Model;
            if (result != null && result.ConnectionState == ConnectionState.Connected)
            {
                LastTimeSync = Owner.HostState.HostClock.DateTime;
            }
        }
    }
}
