/*
 * Holds in-memory lists for open transactions keyed by a long ID, for client serial numbers and
 * for X.509 certificates. Transaction entries are created by ID, either singly or from a
 * GetOpenTransactionsResult, and process data is attached to them later by ID. Every lookup is a
 * linear scan that returns the first match or null.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using CytaNex.Commands.AdditionalCommands.GetOpenTransactions;
using CytaNex.IF;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific;

namespace CytaNex.OpenTransansactionList
{
    public class Transaction
    {
        public long TransactionID { get; set; }
        public AProcessData ProcessData { get; set; }
    }
}

namespace CytaNex.OpenTransansactionList
{
    public class Transactions : List<Transaction>
    {
        public Transactions()
        {
            this.MaxOpenTransactions = 255;
        }

        /// <summary>
        /// Creates one entry per ID in the result, in order, each with ProcessData null.
        /// MaxOpenTransactions stays 0 here, unlike the 255 set by the other constructor.
        /// </summary>
        public Transactions(GetOpenTransactionsResult result)
        {
            foreach (var id in result.TransactionIDs)
            {
                Add(new Transaction() {TransactionID = id});
            }
        }

        public AProcessData GetProcessDataByID(long transactionID)
        {
            foreach (var trans in this)
            {
                if (trans.TransactionID == transactionID)
                    return trans.ProcessData;
            }
            return null;
        }

        public Transaction GetTransactionByID(long transactionID)
        {
            foreach (var trans in this)
            {
                if (trans.TransactionID == transactionID)
                    return trans;
            }
            return null;
        }

        public bool TransactionExists(long pTransactionID)
        {
            foreach (var t in this)
            {
                if (t.TransactionID == pTransactionID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The scan continues past a match, so with duplicate IDs the last matching entry is
        /// removed, and only that one.
        /// </summary>
        public void RemoveByID(long transactionID)
        {
            Transaction t = null;
            foreach (var trans in this)
            {
                if (trans.TransactionID == transactionID)
                    t = trans;
            }
            if (t != null)
            {
                this.Remove(t);
            }
        }

        /// <summary>
        /// There is no duplicate check, so opening an ID twice gives two entries, and lookups by ID
        /// reach only the first.
        /// </summary>
        public void OpenNewTransaction(long seqNumber)
        {
            Add(new Transaction()
            {
                TransactionID = seqNumber
            });
        }

        /// <summary>
        /// Data for an unknown ID is dropped without error. The first data is stored through
        /// ProcessDataFactory.Copy rather than as pData itself, and later data goes to the stored
        /// object's Add.
        /// </summary>
        public void AddProcessDataToExistingTransaction(long pTransactionID,AProcessData pData)
        {
            var trans = GetTransactionByID(pTransactionID);
            if (trans == null)
                return;

            if (trans.ProcessData == null)
            {
                trans.ProcessData = ProcessDataFactory.Copy(pData);
            }
            else
            {
                trans.ProcessData.Add(pData);
            }

        }

        public long MaxOpenTransactions { get; set; }
    }
}

namespace CytaNex.ClientList
{
    public class ClientList : List<string>
    {
        public int MaxNumberClients { get; set; }

        /// <summary>
        /// A known serial returns before the limit is checked. A new serial throws TSEException
        /// once Count reaches MaxNumberClients, so while the limit is left at 0 every new serial
        /// throws.
        /// </summary>
        public void AddIfNotExist(string pSerial)
        {
            if (Exists(pSerial))
                return;
            if (Count >= MaxNumberClients)
                throw new TSEException(
                    "could not add client, because the max number of clients reached");
            Add(pSerial);
        }

        public bool Exists(string pID)
        {
            foreach (var s in this)
            {
                if (pID == s)
                    return true;
            }
            return false;
        }
    }
}

namespace CytaNex.Certificate
{
    public class CertificateList : List<X509Certificate2>
    {
        /// <summary>
        /// Each non-null certificate is rebuilt as a new X509Certificate2. Null entries are
        /// skipped, and a null source gives an empty list.
        /// </summary>
        public CertificateList(CertificateList pOther)
        {
            if (pOther != null)
            {
                foreach (var c in pOther)
                {
                    if (c != null)
                        Add(new X509Certificate2(c));
                }
            }
        }

        public CertificateList()
        {
        }

        public X509Certificate2 GetFirstCertificate()
        {
            if (Count > 0)
            {
                return this[0];
            }

            return null;
        }
    }
}
