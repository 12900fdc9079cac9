/*
 * Table invoice produced by splitting a table. It takes over the members of a given invoice and
 * records the table the split came from.
 */
using System;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Footer;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice
{
    [Serializable]
    public class TableSplitInvoice : TableInvoice
    {
        public TableSplitInvoice() { }

        /// <summary>
        /// Members are assigned as they are from the given invoice. A null invoice throws
        /// NullReferenceException at the first member access.
        /// </summary>
        public TableSplitInvoice(TableInvoice pInvoice, long pSourceTable)
        {
            SourceTable = pSourceTable;
            Header = pInvoice.Header;
            Canceled = pInvoice.Canceled;
            BelongsToJournal = pInvoice.BelongsToJournal;
            Footer = pInvoice.Footer;
            GuestNumber = pInvoice.GuestNumber;
            InvoiceNumber = pInvoice.InvoiceNumber;
            IsClosed = pInvoice.IsClosed;
            ReceiptPayment = pInvoice.ReceiptPayment;
            Positions = pInvoice.Positions;
            TableNumber = pInvoice.TableNumber;
            Taxes = pInvoice.Taxes;
        }

        /// <summary>
        /// Set only by the two-argument constructor, and stays 0 with the parameterless one.
        /// </summary>
        public long SourceTable { get; set; }
    }
}
