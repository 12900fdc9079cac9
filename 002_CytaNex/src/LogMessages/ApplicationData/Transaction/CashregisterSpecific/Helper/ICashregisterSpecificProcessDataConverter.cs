/*
 * Maps cash-register process data to and from a caller-chosen format T. There is one method pair
 * for each of the invoice, order, misc and plain receipt kinds, and one pair maps any AProcessData
 * to and from a ByteList.
 */
namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper
{
    /// <summary>
    /// T is fixed by each implementation, and the same converter reads back what it wrote.
    /// </summary>
    public interface ICashregisterSpecificProcessDataConverter<T>
    {
        T ConvertInvoiceData(CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.InvoiceProcessData pData);

        T ConvertOrderingData(CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt.ProcessDataOrderReceipt pData);

        T ConvertMiscData(CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.MiscData.ProcessDataMiscReceipt pData);

        T ConvertPlainProcessData(PlainProcessData pData);

        CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.InvoiceProcessData ConvertInvoiceData(T pFormat);

        CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt.ProcessDataOrderReceipt ConvertOrderingData(T pFormat);

        CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.MiscData.ProcessDataMiscReceipt ConvertMiscData(T pFormat);

        /// <summary>
        /// Returns the plain form that ConvertPlainProcessData(PlainProcessData) produces as T.
        /// </summary>
        PlainProcessData ConvertPlainProcessData(T pAsString);

        CytaNex.Helper.ByteList.ByteList Convert(AProcessData pProcessData);

        /// <summary>
        /// pType tells the decoder which kind of process data the bytes hold.
        /// </summary>
        AProcessData Convert(CytaNex.Helper.ByteList.ByteList pProcessData, CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General.ProcessDataDataType pType);

        /// <summary>
        /// Reports which version of the data model this converter writes and reads.
        /// </summary>
        int GetDataModelVersion();
    }
}
