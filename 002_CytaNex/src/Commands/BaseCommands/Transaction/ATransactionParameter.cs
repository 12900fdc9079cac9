/*
 * Shared inputs of transaction commands: client ID, process data and type, and additional data.
 * Only subclasses can create it, through the protected copy constructor. Passing null there yields
 * a parameter with empty values.
 */
using CytaNex.Commands.General.Para;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;

namespace CytaNex.Commands.BaseCommands.Transaction
{
    public class ATransactionParameter : AParameter
    {
        protected ATransactionParameter(ATransactionParameter pOther) : base()
        {
            if (pOther == null)
            {
                return;
            }
            ClientID = pOther.ClientID;
            ProcessType = pOther.ProcessType;
            // ProcessData goes through ProcessDataFactory.Copy, while ClientID, ProcessType and
            // AdditionalData are assigned directly.
            ProcessData = ProcessDataFactory.Copy(pOther.ProcessData);
            AdditionalData = pOther.AdditionalData;
        }

        public string ClientID
        {
            get;
            set;
        }

        public AProcessData ProcessData
        {
            get;
            set;
        }

        public ProcessDataDataType ProcessType
        {
            get;
            set;
        }

        public string AdditionalData
        {
            get;
            set;
        }

        /// <summary>
        /// Each value sits on its own line. A null ProcessData or ProcessType prints as empty text.
        /// </summary>
        public override string ToString()
        {
            return "ClientID: " + ClientID + "\n" +
                   "ProcessData: " + ProcessData?.ToString() + "\n" +
                   "ProcessType: " + ProcessType?.ToString() + "\n" +
                   "AdditionalData: " + AdditionalData + "\n";
        }
    }
}
