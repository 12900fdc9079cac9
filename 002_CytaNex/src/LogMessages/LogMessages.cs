/*
 * Holds a list of parsed log messages and answers queries over it. Messages come from raw bytes or
 * files: ReadFromBytes splits the input into top-level TLV records with BerTlv.Tlv.ParseTlv and
 * builds one LogMessage per record, and FromFile feeds each file's whole contents through the same
 * path. The query methods scan the list in order and either return the first or last match, or
 * collect matches into a new LogMessages that shares the same LogMessage instances.
 * GetOpenTransactions pairs start and finish records by transaction ID to find transactions still
 * open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.Meta;
using log4net;

namespace CytaNex.LogMessages
{
    public class LogMessages : List<LogMessage>
    {
        #region Constructors

        /// <summary>
        /// Parses the bytes at once; null or empty input leaves the list empty.
        /// </summary>
        public LogMessages(List<byte> pAsBytes)
        {
            ReadFromBytes(pAsBytes);
        }

        private void ReadFromBytes(List<byte> pAsBytes)
        {
            if (pAsBytes == null || pAsBytes.Count < 1)
            {
                return;
            }
            // Cuts the input into its records, each as long as the length in its own header (bytes
            // 0x00 or 0xFF between records are skipped), and parses each record as one message.
            var buffSubResults = BerTlv.Tlv.ParseTlv(pAsBytes.ToArray())?.Select(pRecord => pRecord.Data);
            if (buffSubResults != null)
            {
                foreach (var buffSubResult in buffSubResults)
                {
                    // A record that fails to parse still adds a LogMessage, because that
                    // constructor swallows parse errors. Count therefore follows the number of
                    // records, not the number of valid messages.
                    Add(new LogMessage(buffSubResult));
                }
            }
        }

        /// <summary>
        /// Cuts the input into consecutive chunks of pSubResultSize bytes, the last one possibly
        /// shorter: 5 bytes with size 2 give chunks of 2, 2 and 1. A size of 0 or less closes a
        /// chunk after every byte, and null input yields an empty result.
        /// </summary>
        private static IEnumerable<List<Byte>> SplitByteList(List<byte> pAsBytes, int pSubResultSize)
        {
            var ret = new List<List<Byte>>();
            int counter = 0;
            List<Byte> buffSubResult = new ByteList();
            if (pAsBytes != null)
            {
                foreach (var datum in pAsBytes)
                {
                    counter++;
                    buffSubResult.Add(datum);
                    if (counter >= pSubResultSize)
                    {
                        ret.Add(buffSubResult);
                        buffSubResult = new List<byte>();
                        counter = 0;
                    }
                }
            }
            if (buffSubResult.Count > 0)
            {
                ret.Add(buffSubResult);
            }

            return ret;
        }

        public LogMessages()
        {
        }

        /// <summary>
        /// Copies each message through the LogMessage copy constructor, so the new list holds its
        /// own LogMessage objects. A null source gives an empty list.
        /// </summary>
        public LogMessages(LogMessages pOther)
        {
            if (pOther != null)
            {
                foreach (var logMessage in pOther)
                {
                    Add(new LogMessage(logMessage));
                }
            }
        }

        #endregion

        public LogMessages(List<FileInfo> pLogMessageFiles)
        {
        }

        /// <summary>
        /// Reads one file at construction; a null FileInfo is skipped.
        /// </summary>
        public LogMessages(FileInfo pLogMessageFiles)
        {
            FromFile(new List<FileInfo>
            {
                pLogMessageFiles,
            });
        }

        /// <summary>
        /// Appends the messages of each file, in order, to whatever the list already holds. Null
        /// entries are skipped by the single-file overload.
        /// </summary>
        public void FromFile(List<FileInfo> pFiles)
        {
            if (pFiles != null)
            {
                foreach (var file in pFiles)
                {
                    FromFile(file);
                }
            }
        }

        /// <summary>
        /// Removes only the first message whose transaction record has this ID. Further matches and
        /// messages that are not transactions stay in the list.
        /// </summary>
        private void RemoveByTransactionID(Int64 pTransactionID)
        {
            int index = 0;
            bool found = false;
            foreach (LogMessage logMessage in this)
            {
                if (logMessage != null && logMessage.ApplicationData != null && logMessage.ApplicationData.CertifiedDataType == CertifiedDataType.LogTra)
                {
                    var buff = logMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;
                    if (buff != null && buff.TransactionID == pTransactionID)
                    {
                        index = IndexOf(logMessage);
                        found = true;
                        break;
                    }
                }
            }
            if (found)
            {
                RemoveAt(index);
            }
        }

        /// <summary>
        /// Reads the whole file into memory. Errors from File.ReadAllBytes, such as a missing file,
        /// are not caught here.
        /// </summary>
        private void FromFile(FileInfo pFileInfo)
        {
            if (pFileInfo == null)
            {
                return;
            }
            var allBytes = File.ReadAllBytes(pFileInfo.FullName);
            ReadFromBytes(allBytes.ToList());
        }

        /// <summary>
        /// Returns the first message whose protocol data has this signature counter, or null.
        /// </summary>
        public LogMessage GetBySignatureCounter(Int64 pSignatureCounter)
        {
            foreach (LogMessage logMessage in this)
            {
                if (logMessage != null && logMessage.ProtocolData != null && logMessage.ProtocolData.SignatureCounter == pSignatureCounter)
                {
                    return logMessage;
                }
            }
            return null;
        }

        public LogMessage GetByTransactionID(Int64 pKey)
        {
            foreach (var logMessage in this)
            {
                CertifiedDataTransaction buffData = logMessage.GetTransactionData();
                if (buffData != null && buffData.TransactionID == pKey)
                {
                    return logMessage;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares OperationType on certified data of any data type. IsStartTransaction and
        /// IsFinishTransaction are narrower, because they first require a LogTra record.
        /// </summary>
        public LogMessage GetFirstLogMessageByOperationType(OperationType pType)
        {
            foreach (var logMessage in this)
            {
                if (logMessage != null && logMessage.ApplicationData != null && logMessage.ApplicationData.CertifiedData != null && logMessage.ApplicationData.CertifiedData.OperationType == pType)
                {
                    return logMessage;
                }
            }
            return null;
        }

        public LogMessage GetFirstLogMessageByDataType(CertifiedDataType pType)
        {
            foreach (var logMessage in this)
            {
                if (logMessage != null && logMessage.ApplicationData != null && logMessage.ApplicationData.CertifiedDataType == pType)
                {
                    return logMessage;
                }
            }
            return null;
        }

        /// <summary>
        /// Same test as GetFirstLogMessageByOperationType with FinishTransaction, so it is not
        /// limited to LogTra records.
        /// </summary>
        public LogMessage GetFirstFinishTransactionMessage()
        {
            foreach (var logMessage in this)
            {
                if (logMessage != null && logMessage.ApplicationData != null && logMessage.ApplicationData.CertifiedData != null && logMessage.ApplicationData.CertifiedData.OperationType == OperationType.FinishTransaction)
                {
                    return logMessage;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts from 0, so an empty list, or counters that are all 0 or negative, give 0.
        /// </summary>
        public Int64 GetHighestSignatureCounter()
        {
            Int64 ret = 0;
            foreach (var logMessage in this)
            {
                if (logMessage != null && logMessage.ProtocolData != null && logMessage.ProtocolData.SignatureCounter > ret)
                {
                    ret = logMessage.ProtocolData.SignatureCounter;
                }
            }
            return ret;
        }

        /// <summary>
        /// Uses IsFinishTransaction, which requires a LogTra record. The returned list shares the
        /// message objects with this one.
        /// </summary>
        public LogMessages GetFinishTransactionMessages()
        {
            var ret = new LogMessages();

            foreach (var logMessage in this)
            {
                if (logMessage.IsFinishTransaction())
                {
                    ret.Add(logMessage);
                }
            }
            return ret;
        }

        public LogMessages GetLogMessagesByOperationType(OperationType pOperationType)
        {
            var ret = new LogMessages();

            foreach (var logMessage in this)
            {
                if (logMessage != null && logMessage.ApplicationData != null && logMessage.ApplicationData.CertifiedData != null && logMessage.ApplicationData.CertifiedData.OperationType == pOperationType)
                {
                    ret.Add(logMessage);
                }
            }

            return ret;
        }

        /// <summary>
        /// Matches the exact runtime type of the process data, so instances of subclasses of pType
        /// are not included.
        /// </summary>
        public LogMessages GetLogMessagesByProcessDataType(Type pType)
        {
            var ret = new LogMessages();
            foreach (var logMessage in this)
            {
                if (logMessage != null && logMessage.ApplicationData != null && logMessage.ApplicationData.CertifiedData != null)
                {
                    var buff = logMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;
                    if (buff != null && (buff.ProcessData != null && buff.ProcessData.GetType() == pType))
                    {
                        ret.Add(logMessage);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Scans from the end, so the match with the highest index is returned.
        /// </summary>
        public LogMessage GetLastLogMessageByDataType(CertifiedDataType pType)
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                LogMessage logMessage = this[i];
                if (logMessage != null && logMessage.ApplicationData != null && logMessage.ApplicationData.CertifiedDataType == pType)
                {
                    return logMessage;
                }
            }

            return null;
        }

        /// <summary>
        /// Replays the records in list order. A StartTransaction adds the message; a
        /// FinishTransaction removes the first collected start with the same ID. For start 5, start
        /// 6, finish 5 the result is [start 6]. A finish seen before its start removes nothing, so
        /// that later start stays in the result, and records with other operation types are
        /// ignored.
        /// </summary>
        public LogMessages GetOpenTransactions()
        {
            LogMessages ret = new LogMessages();
            foreach (var logMessage in this)
            {
                if (logMessage != null && logMessage.ApplicationData != null && logMessage.ApplicationData.CertifiedDataType == CertifiedDataType.LogTra)
                {
                    var certifiedTransactionData = logMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;
                    {
                        if (certifiedTransactionData != null)
                        {
                            OperationType operationType = certifiedTransactionData.OperationType;
                            var id = certifiedTransactionData.TransactionID;
                            if (operationType == OperationType.StartTransaction)
                            {
                                ret.Add(logMessage);
                            }
                            else if (operationType == OperationType.FinishTransaction)
                            {
                                ret.RemoveByTransactionID(id);
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Keeps the messages whose transaction record is a start or a finish, in list order.
        /// </summary>
        public LogMessages GetTransactions()
        {
            var logTransactions = new LogMessages();
            foreach (var logMessage in this)
            {
                if (logMessage != null && logMessage.IsTransaction())
                {
                    logTransactions.Add(logMessage);
                }
            }
            return logTransactions;
        }

        /// <summary>
        /// Groups messages by the ID of their transaction record and keeps list order within each
        /// group: start 5, start 6, finish 5 gives {5: [start 5, finish 5], 6: [start 6]}. Every
        /// message must carry LogTra transaction data, because the result of GetTransactionData is
        /// dereferenced directly.
        /// </summary>
        public Dictionary<Int64, LogMessages> GroupByTransactionID()
        {
            var ret = new Dictionary<long, LogMessages>();
            foreach (var logMessage in this)
            {
                var buff = logMessage.GetTransactionData().TransactionID;
                if (ret.ContainsKey(buff))
                {
                    var buffIn = ret[buff];
                    if (buffIn == null)
                    {
                        buffIn = new LogMessages();
                    }
                    buffIn.Add(logMessage);
                }
                else
                {
                    var logMsgs = new LogMessages()
                    {
                        logMessage
                    };
                    ret.Add(buff, logMsgs);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the first start record among the LogTra transaction records, or null.
        /// </summary>
        public LogMessage GetFirstStartTransactionMessage()
        {
            foreach (var logMessage in this)
            {
                if (logMessage.IsStartTransaction())
                {
                    return logMessage;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects each distinct serial number as a hex string, in the order it is first seen.
        /// </summary>
        public List<string> GetAllTSESerials()
        {
            var ret = new List<string>();
            foreach (var logMessage in this)
            {
                if (logMessage != null && logMessage.ProtocolData != null && logMessage.ProtocolData.SerialNumber != null)
                {
                    var serial = logMessage.ProtocolData.SerialNumber.ToHexadecimalString();
                    if (!ret.Contains(serial))
                    {
                        ret.Add(serial);
                    }
                }
            }
            return ret;
        }
    }
}
