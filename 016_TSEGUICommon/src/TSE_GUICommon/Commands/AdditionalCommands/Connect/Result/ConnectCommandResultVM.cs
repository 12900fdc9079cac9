/*
 * Turns a ConnectCommandResult into display strings. SetValues flattens the connection state,
 * credentials, deregistered clients, closed transactions, TSE serial, exception message and custom
 * fields into text, using "None" where a value is missing or a list is empty. ToDataTransferObject
 * hands back the stored model unchanged.
 */
using CytaNex.Commands.ComposedCommands.Connect;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.Connect.Result
{
    public class ConnectCommandResultVM: AResultVM, IConvertableViewModel<ConnectCommandResult>
    {
        private string mCustomFieldsAsString;

        /// <summary>
        /// SetValues replaces a null model with an empty ConnectCommandResult, so a null worker
        /// result still produces a usable view model with state and "None" texts.
        /// </summary>
        public ConnectCommandResultVM(ConnectCommandResult pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        public string Credentials { get; set; }

        public string OpenTransactionsClosed { get; set; }
        public string DeregisteredClients { get; set; }

        public string TSESerial { get; set; }
        public string Exception { get; set; }

        public string State { get; set; }

        public string CustomFieldsAsString
        {
            get { return mCustomFieldsAsString; }
            set { mCustomFieldsAsString = value; ThrowPropertyChangedEvent("CustomFieldsAsString"); }
        }

        #region IConvertableViewModel Members

        public ConnectCommandResult Model { get; set; }

        public void SetValues(ConnectCommandResult pModel)
        { 
            if (pModel == null)
            {
                pModel = new ConnectCommandResult();
            }
            Model = pModel;
            State = Model.ConnectionState.ToString();
            if (Model.CurrentCredentials == null)
            {
                Credentials = "None";
            }
            else
            {
                Credentials = Model.CurrentCredentials.ToString();
            }

            if (Model.DeRegisteredClients == null || Model.DeRegisteredClients.Count == 0)
             {
                 this.DeregisteredClients = "None";
             }
             else
             {
                 // Each entry adds one line, so clients 3 and 7 give "ClientID 3\nClientID 7\n".
                 // Concatenating onto the initially null property behaves as if it were empty.
                 foreach (var id in Model.DeRegisteredClients)
                 {
                     this.DeregisteredClients += "ClientID " + id + "\n";
                 }
             }

            // Without a serial, TSESerial stays null rather than "None".
            if (Model.SerialTSE != null)
            {
                TSESerial = Model.SerialTSE.ToHexadecimalString();
            }
            if (Model.ClosedOpenTransactions == null || Model.ClosedOpenTransactions.Count == 0)
            {
                this.OpenTransactionsClosed = "None";
            }
            else
            {
                foreach (var transactionNo in Model.ClosedOpenTransactions)
                {
                    this.OpenTransactionsClosed +=
                        "Transaction#" + transactionNo + "\n";
                }
            }

            if (Model.Exception == null)
            {
                Exception = "None";
            }
            else
            {
                Exception = Model.Exception.Message;
            }

            CustomFieldsAsString = Model.CustomFieldsToString();
        }

        /// <summary>
        /// Edits to the string properties do not flow back; the model stored in SetValues is
        /// returned as is.
        /// </summary>
        public ConnectCommandResult ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
