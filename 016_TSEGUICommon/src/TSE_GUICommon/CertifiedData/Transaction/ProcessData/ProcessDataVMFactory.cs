/*
 * Maps between process-data models and their view models in both directions. BuildVM picks a view
 * model class from the model's runtime type, and BuildByProcessDataType first gets a model for a
 * type code from ProcessDataFactory and then goes through BuildVM. ToModel converts a view model
 * back to its model. Each direction tests types in a fixed order and returns null for null input,
 * but they differ on unknown types: BuildVM throws and ToModel returns null.
 */
namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData
{
    using System;

    using CytaNex.LogMessages.ApplicationData.Transaction;
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific;
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.MiscData;
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;

    using TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Invoice;
    using TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.MiscReceipt;
    using TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Order;
    using TSE_GUICommon.CertifiedData.Transaction.ProcessData.Plain;

    /// <summary>
    /// 
    /// </summary>
    public static class ProcessDataVMFactory
    {
        #region BuildVM(AProcessData pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        /// <returns></returns>
        public static AProcessDataVM BuildVM(AProcessData pModel)
        {
            if (pModel == null)
            {
                return null;
            }
            else if (pModel is ProcessDataMiscReceipt)
            {
                return new MiscReceiptProcessDataVM(pModel as ProcessDataMiscReceipt);
            }
            else if (pModel is ProcessDataOrderReceipt)
            {
                return new ProcessDataOrderReceiptVM(pModel as ProcessDataOrderReceipt);
            }
            else if (pModel is InvoiceProcessData)
            {
                return new InvoiceProcessDataVM(pModel as InvoiceProcessData);
            }
            else if (pModel is PlainProcessData)
            {
                return new PlainProcessDataVM(pModel as PlainProcessData);
            }

            // Any model type not listed above ends here, so adding a process-data kind needs a
            // branch both in BuildVM and in ToModel.
            throw new NotSupportedException();
        }
        #endregion BuildVM(AProcessData pModel)

        #region ToModel(AProcessDataVM processData)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="processData"></param>
        /// <returns></returns>
        public static AProcessData ToModel(AProcessDataVM processData)
        {
            if (processData == null)
            {
                return null;
            }
            else if (processData is MiscReceiptProcessDataVM)
            {
                // Each branch casts to the concrete class before calling ToDataTransferObject,
                // because that method is not virtual. Called on the base type, it would return the
                // base Model and, for an order receipt, would skip writing the edited positions
                // back.
                return (processData as MiscReceiptProcessDataVM).ToDataTransferObject();
            }
            else if (processData is ProcessDataOrderReceiptVM)
            {
                return (processData as ProcessDataOrderReceiptVM).ToDataTransferObject();
            }
            else if (processData is InvoiceProcessDataVM)
            {
                return (processData as InvoiceProcessDataVM).ToDataTransferObject();
            }
            else if (processData is PlainProcessDataVM)
            {
                return (processData as PlainProcessDataVM).ToDataTransferObject();
            }

            // Any unlisted type converts to null rather than to its model, so a round trip
            // through this method drops it.
            return null;
        }
        #endregion ToModel(AProcessDataVM processData)

        #region BuildByProcessDataType(AoProcessDataType pType)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pType"></param>
        /// <returns></returns>
        public static AProcessDataVM BuildByProcessDataType(AoProcessDataType pType)
        {
            var aModel = ProcessDataFactory.GetByProcessDataType(pType);
            // If the factory yields null, BuildVM returns null as well, and an unsupported model
            // type throws NotSupportedException.
            return BuildVM(aModel);
        }
        #endregion BuildByProcessDataType(AoProcessDataType pType)
    }
}
