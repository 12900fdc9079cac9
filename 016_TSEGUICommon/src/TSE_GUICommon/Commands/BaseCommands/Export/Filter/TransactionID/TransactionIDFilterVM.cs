using System;
using System.Linq;
using CytaNex.Commands.BaseCommands.Export.Filter.TID;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Export.Filter.TransactionID
{
    /// <summary>
    /// VM for a TransactionID filter.
    /// </summary>
    public class TransactionIDFilterVM : AExportFilterVM, IConvertableViewModel<TransactionIDFilter>
    {
        /// <summary>
        /// Both bounds are read from the model in SetValues.
        /// </summary>
        private Int64 mFromTransactionID;
        private Int64 mToTransactionID;

        /// <summary>
        /// Parameterized c-tor.
        /// </summary>
        public TransactionIDFilterVM(TransactionIDFilter pModel) : base (pModel)
        {
            SetValues(pModel);
            Caption = "TransactionID";
        }

        /// <summary>
        /// Gets and sets TransactionID to start export from (including itself)
        /// </summary>
        public Int64 FromTransactionID
        {
            get { return mFromTransactionID; }
            set 
            {
                mFromTransactionID = value; 
                // The event names "TransactionID", not "FromTransactionID", so bindings to
                // FromTransactionID are not notified by this setter.
                ThrowPropertyChangedEvent("TransactionID");
            }
        }

        /// <summary>
        /// Gets and sets TransactionID to end export at (including itself)
        /// </summary>
        public Int64 ToTransactionID
        {
            get { return mToTransactionID; }
            set
            {
                // No check against FromTransactionID, so a start greater than the end is passed on
                // as it is.
                mToTransactionID = value;
                ThrowPropertyChangedEvent("ToTransactionID");
            }
        }

        #region IConertableViewModel Implementation

        /// <summary>
        /// Underlying Data Model.
        /// </summary>
        public TransactionIDFilter Model { get; set; }

        /// <summary>
        /// Sets the underlying data model.
        /// </summary>
        public void SetValues(TransactionIDFilter pModel)
        {
            if (pModel == null)
            {
                pModel = new TransactionIDFilter();
            }
            Model = pModel;
            mFromTransactionID = pModel.TransactionNumberStart;
            mToTransactionID = pModel.TransactionNumberEnd;
        }

        /// <summary>
        /// Converts ViewModel data to Data Model and returns the data model.
        /// </summary>
        public TransactionIDFilter ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new TransactionIDFilter();
            }
            // Both bounds are copied even when the filter is disabled; IsEnabled tells the
            // receiver whether to apply them.
            Model.IsEnabled = FilterEnabled;
            Model.TransactionNumberEnd = ToTransactionID;
            Model.TransactionNumberStart = FromTransactionID;
            return Model;
        }
        #endregion
    }
}
