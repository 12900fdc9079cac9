using CytaNex.Commands.ComposedCommands.CloseOpenTransactions;
using TSE_GUICommon.SpecificTSE;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Service.CloseOpenTransactions
{
    public partial class CloseOpenTransactionsFunctionVM
    {
        /// <summary>
        /// Closes the transactions this register left open on the selected device and prints a
        /// receipt that lists them; without a device nothing happens.
        /// </summary>
        private void CloseOpenTransactions()
        {
            HostVM host = Owner.Owner;
            ATSEVM tse = host.Journal.CashregisterTSEWrapper.GetSelectedTSE();
            if (tse == null || tse.Model == null)
            {
                return;
            }

            CloseOpenTransactionsResult result = tse.Model.CloseOpenTransactions(
                new CloseOpenTransactionsParameter { ClientID = host.CashregisterInitFunction.Serial });
            if (result != null && result.ClosedTransactionIDs != null)
            {
                host.Journal.CreateCloseOpenTransactionReceipt(result.ClosedTransactionIDs,
                    host.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.Parameter);
            }
        }
    }
}
