/*
 * Parameter for starting a transaction, built on ATransactionParameter and declaring its own
 * AdditionalData.
 */
namespace CytaNex.Commands.BaseCommands.Transaction.Start
{
    public class TransactionStartParameter : ATransactionParameter
    {
        /// <summary>
        /// This property hides the base's AdditionalData. The base constructor copies the base
        /// value and the copy constructor below copies this one, and ToString prints both.
        /// </summary>
        public string AdditionalData
        {
            get;
            set;
        }

        public TransactionStartParameter() : base(null)
        {
        }

        public TransactionStartParameter(TransactionStartParameter pOther) : base(pOther)
        {
            if (pOther == null)
            {
                return;
            }
            ClientID = pOther.ClientID;
            // Replaces the copy made in the base constructor with the source's own ProcessData
            // object, so source and copy share it.
            ProcessData = pOther.ProcessData;
            ProcessType = pOther.ProcessType;
            AdditionalData = pOther.AdditionalData;
        }

        /// <summary>
        /// The base text already lists ClientID, ProcessData and ProcessType, so those values
        /// appear twice.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + "\n" +
                   "Client: " + ClientID + "\n" +
                    "ProcessData: " + ProcessData?.ToString() + "\n" +
                    "ProcessType: " + ProcessType?.ToString() + "\n" +
                    "AdditionalData: " + AdditionalData + "\n";
        }

        public bool ProcessDataSet()
        {
            return ProcessData != null;
        }
    }
}
