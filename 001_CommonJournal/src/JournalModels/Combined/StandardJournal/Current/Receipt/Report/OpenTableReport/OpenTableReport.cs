/*
 * Describes the tables open at report time. TableInformation records one table's last balance
 * change, invoices, owner, open flag and balance. TableInformationList collects them with a
 * separately stored overall total and active table, and OpenTableReport wraps that list. Whether
 * the report has sales data depends only on the stored total, while the text output sums the
 * individual balances itself. The two figures therefore agree only if whoever fills the list keeps
 * TotalAllTables in step with the entries.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport
{
    [Serializable]
    public  class TableInformation
    {
        public long TableID { get; set; }
        public TableBalanceChangedReceipt LastBalanceChanged { get; set; }
        public TableInvoice LastInvoice { get; set; }
        public ExtendedTableInvoice LastExtendedInvoice { get; set; }
        public bool IsOpen { get; set; }
        public Clerk TableOwner { get; set; }
        public decimal BalanceAsSum { get; set; }

        
    }

    [Serializable]
    public class TableInformationList : List<TableInformation>
    {
        /// <summary>
        /// Not computed from the entries. It stays 0 unless set, which makes AnySalesDataExists
        /// false even when tables carry balances.
        /// </summary>
        public decimal TotalAllTables { get; set; }
        public TableInformation ActiveTable { get; set; }

        public bool AnySalesDataExists()
        {
            return TotalAllTables != 0;
        }
    }

    public class OpenTableReport : AReport
    {
        public TableInformationList Tables { get; set; }

        public override string ToString()
        {
            // TableInformation does not override ToString, so each line appended below is that
            // type's full name; only the Total line carries figures.
            string result = base.ToString();
            decimal allTables = 0m;
            if (this.Tables != null)
            {
                foreach (TableInformation tableInformation in this.Tables)
                {
                    if (tableInformation != null)
                    {
                        result = result + tableInformation.ToString() + "\r\n";
                        allTables += tableInformation.BalanceAsSum;
                    }
                }
            }
            result += "Total: " + allTables.ToString();
            return result;
        }

        public override bool SalesDataExists()
        {
            return this.Tables != null && this.Tables.AnySalesDataExists();
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Searches linearly for a table with TableID pKey, skipping null entries. Returns false
        /// when no list is attached.
        /// </summary>
        public bool ContainingTableID(long pKey)
        {
            if(Tables != null)
            {
                foreach(TableInformation item in Tables)
                {
                    if(item!= null && item.TableID == pKey)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

    }
}
