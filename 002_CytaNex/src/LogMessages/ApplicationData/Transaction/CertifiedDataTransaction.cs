/*
 * Carries one transaction's certified data and writes it to a TLV list in tag order 0x80 to 0x85.
 * The entries are operation type, client ID, process data, process type, optional additional data
 * and transaction ID. It is filled either from a transaction parameter or property by property, as
 * CertifiedDataFactory does while reading those tags back.
 */
using System;
using System.Collections.Generic;
using BerTlv;
using CytaNex.Commands.BaseCommands.Transaction;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ApplicationData.Transaction
{
    /// <summary>
    /// General transaction with clientID, processType, additionalData and transactionIndex. 
    /// ProcessData have to converted to processType specific data, e.g. Invoice or OrderReceipt
    /// </summary>
    public class CertifiedDataTransaction : ACertifiedData
    {
        /// <summary>
        /// A null parameter leaves every property at its default. Even with a parameter,
        /// OperationType and TransactionID are not taken from it and must be set separately.
        /// </summary>
        public CertifiedDataTransaction(ATransactionParameter pParameter)
        {
            if (pParameter == null)
            {
                return;
            }

            ClientID             = pParameter.ClientID;
            ProcessDataType      = pParameter.ProcessType;
            AdditionalExternalData        = pParameter.AdditionalData;

            // Copy makes a new process-data object of the same kind instead of keeping the
            // parameter's reference. A kind that Copy does not handle throws here.
            ProcessData          = ProcessDataFactory.Copy(pParameter.ProcessData);
        }

        public CertifiedDataTransaction()
        {
            
        }

        public String ClientID { get; set; }

        public AProcessData ProcessData { get; set; }

        public ProcessDataDataType ProcessDataType { get; set; }

        public String AdditionalExternalData { get; set; }

        public Int64 TransactionID { get; set; }
        public String AdditionalInternalData { get; set; }

        public override TlvDataList ToTLV()
        {
            TlvDataList res = new TlvDataList();
            // The operation type is written as its enum name, the text that CertifiedDataFactory
            // maps back by substring.
            res.Add(0x80, "operationType", OperationType.ToString());
            res.Add(0x81, "clientID", ClientID);
            if (ProcessData != null)
            {
                ProcessProcessDataStringConverter tmp = new ProcessProcessDataStringConverter();
                // Stored raw bytes take priority, and the converter runs only when PlainContent is
                // null. The whole 0x82 entry is skipped when ProcessData is null.
                ByteList convertedProcess = ProcessData.PlainContent ?? tmp.Convert(ProcessData);
                res.Add(0x82, "processData", convertedProcess);
            }

            // Process type is always written after process data, because the factory needs tag
            // 0x83 to follow 0x82 to interpret the stored bytes.
            res.Add(0x83, "processType", ProcessDataType.ToProcessTypeString());

            // Entry 0x84 is written only when AdditionalExternalData is set, and it carries
            // AdditionalExternalData.
            if (!String.IsNullOrEmpty(AdditionalExternalData))
            {
                res.Add(0x84, "additionalData", AdditionalExternalData);
            }

            // Transaction ID closes the list. On reading, the factory returns as soon as this tag
            // appears.
            res.Add(0x85, "transactionID", TransactionID);

            return res;
        }

        public override void FromTLV(List<Tlv> pTLVData)
        {
            throw new NotImplementedException();
        }

        public override void FromTLV(ByteList pTLVData)
        {
            throw new NotImplementedException();
        }

        public override String ToString()
        {
            String res = "";
            res += "ClientID: " + ClientID + "\n";

            res += "ProcessType: " + ProcessDataType + "\n";

            res += "ProcessData: " + ProcessData + "\n";

            // Null or empty additional data is shown as "Empty". OperationType and TransactionID
            // never appear in this text.
            if (String.IsNullOrEmpty(AdditionalExternalData))
            {
                res += "AdditionalData: " + "Empty " + "\n";
            }
            else
            {
                res += "AdditionalData: " + AdditionalExternalData + "\n";
            }
            return res;
        }
    }
}
