/*
 * Snapshot of one table for an open-table report: its ID, the latest balance-change receipt and
 * invoices, whether it is open, its owning clerk and its balance sum. It has no logic of its own.
 */
using System.Xml.Serialization;
using System;

using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.OpenTableReport
{
    [Serializable]
    public class TableInformation
    {
        public long TableID { get; set; }
        public TableBalanceChangedReceipt LastBalanceChanged { get; set; }
        public TableInvoice LastInvoice { get; set; }
        public ExtendedTableInvoice LastExtendedInvoice { get; set; }

        public bool IsOpen { get; set; }
        public Clerk TableOwner { get; set; }
        public decimal BalanceAsSum { get; set; }
    }
}
