/*
 * Builds the inputs of the journal data tests on disk: unique temp folders, files at relative
 * paths, and TSE TAR exports whose entries are serialized log messages. JournalTransaction makes a
 * finished-transaction log message that carries a register's journal bytes. Invoice reuses it and
 * swaps in invoice process data with a cash payment and its own log time. WriteTar writes such
 * messages plus an info.csv into one TAR and names each entry from the message's counter,
 * transaction ID and client.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.Meta;
using ICSharpCode.SharpZipLib.Tar;

// the repair chain tests set the working folder and PATH of the process
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CommonJournalData.Tests
{
    /// <summary>Small journal folders and TSE exports, made byte by byte.</summary>
    internal static class TestData
    {
        /// <summary>
        /// A 32-byte SHA-256 hash of a fixed text serves as the serial of every message, so all
        /// messages of a test carry the same TSE serial.
        /// </summary>
        public static readonly byte[] TseSerial = SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes("test tse"));

        public static DirectoryInfo NewFolder()
        {
            // A fresh GUID per call keeps each test's files apart from those of other tests and
            // earlier runs.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "CJD_" + Guid.NewGuid().ToString("N")));
        }

        public static FileInfo Write(DirectoryInfo pDir, string pRelative, byte[] pData)
        {
            var file = new FileInfo(Path.Combine(pDir.FullName, pRelative));
            // Missing parent folders are created, so relative paths such as TSE/TSE_TAR.tar or
            // ECR220/456/0/... can be given directly.
            Directory.CreateDirectory(file.DirectoryName);
            File.WriteAllBytes(file.FullName, pData);
            return file;
        }

        /// <summary>A register's receipt record as it goes through the TSE: journal bytes behind the maker's marker.</summary>
        public static LogMessage JournalTransaction(long pCounter, long pTransaction, string pClient, string pMarker, byte[] pJournal)
        {
            // The process data is the marker's ASCII bytes followed by the journal bytes. The log
            // time moves one minute per signature counter from a fixed 10:00, so counter 3 gives
            // 10:03.
            return new LogMessage
            {
                Version = 2,
                ApplicationData = new CytaNex.LogMessages.ApplicationData.ApplicationData
                {
                    CertifiedDataType = CertifiedDataType.LogTra,
                    CertifiedData = new CertifiedDataTransaction
                    {
                        OperationType = OperationType.FinishTransaction,
                        ClientID = pClient,
                        TransactionID = pTransaction,
                        ProcessData = new PlainProcessData { PlainContent = new ByteList(Encoding.ASCII.GetBytes(pMarker).Concat(pJournal)) },
                        ProcessDataType = new ProcessDataDataType(AoProcessDataType.Kassenbeleg) { Version = 1 },
                    }
                },
                ProtocolData = new CytaNex.LogMessages.ProtocolData.ProtocolData
                {
                    SerialNumber = new ByteList(TseSerial),
                    SignatureAlgorithm = SignatureAlgorithm.ecdsa_plain_SHA256,
                    SignatureCounter = pCounter,
                    LogTime = new DateTime(2026, 12, 1, 10, 0, 0).AddMinutes(pCounter),
                }
            };
        }

        /// <summary>A receipt as a TSE signs it: its payment in the invoice process data.</summary>
        public static LogMessage Invoice(long pCounter, DateTime pTime, decimal pAmount)
        {
            var invoice = new InvoiceProcessData { DSFinVKProcessType = DSFinVKProcessType.Beleg };
            invoice.AddPaymentSum(pAmount, DSFinVKPaymentType.Bar);
            // The message is built with an empty marker and journal, and then its process data and
            // log time are replaced. The transaction ID equals the counter.
            var message = JournalTransaction(pCounter, pCounter, "K1", "", new byte[0]);
            var transaction = (CertifiedDataTransaction)message.ApplicationData.CertifiedData;
            transaction.ProcessData = invoice;
            message.ProtocolData.LogTime = pTime;
            return message;
        }

        /// <summary>A TSE TAR export: the log messages and info.csv.</summary>
        public static FileInfo WriteTar(DirectoryInfo pDir, string pName, params LogMessage[] pMessages)
        {
            var file = new FileInfo(Path.Combine(pDir.FullName, pName));
            Directory.CreateDirectory(file.DirectoryName);
            using (var tar = new TarOutputStream(File.Create(file.FullName), Encoding.ASCII))
            {
                foreach (var message in pMessages)
                {
                    var tx = (CertifiedDataTransaction)message.ApplicationData.CertifiedData;
                    // The Unix time in the entry name is a fixed base plus 60 seconds per
                    // signature counter, taken from the counter and not from LogTime. An Invoice's
                    // own time therefore shows only inside the message.
                    Put(tar, "Unixt_" + (1796112000 + message.ProtocolData.SignatureCounter * 60) + "_Sig-" + message.ProtocolData.SignatureCounter +
                             "_Log-Tra_No-" + tx.TransactionID + "_Finish_Client-" + tx.ClientID + ".log", message.ToByteArray());
                }
                Put(tar, "info.csv", Encoding.ASCII.GetBytes("description:,\"Test TSE\",manufacturer:,\"Swissbit\",version:,\"1.0.2\""));
            }
            return file;
        }

        private static void Put(TarOutputStream pTar, string pName, byte[] pData)
        {
            var header = TarEntry.CreateTarEntry(pName);
            // The size must be set before PutNextEntry, because the TAR header that carries it is
            // written before the data.
            header.Size = pData.Length;
            pTar.PutNextEntry(header);
            pTar.Write(pData, 0, pData.Length);
            pTar.CloseEntry();
        }
    }
}
