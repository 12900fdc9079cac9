/*
 * Models a table invoice that gathers earlier receipts of the same table and numbers them as
 * parts. AddContainingReceipt stores a receipt, links table receipts back to this invoice, and
 * renumbers all parts by receipt number, with the invoice itself as the last part.
 * GetTaxedTabledBalances picks out the balance receipts that carry taxes. TableSplitInvoice copies
 * an invoice and records the table it was moved from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;
using ATableReceipt = Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General.ATableReceipt;
#pragma warning disable 1591

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice
{
    /// <summary>
    /// This class represents a Invoice in a Table-Context. This means that is has a FirstVisit,
    /// a GuestCount, it may contain table-balance-receipts, it may have a balanceChangedReceipt
    /// table-number etc.
    /// </summary>
    [Serializable]
    public class TableInvoice : ATableReceipt
    {
        public ReceiptList ContainingReceipts { get; set; }
        public long InvoiceNumber { get; set; }

        public long GuestNumber { get; set; }

        /// <summary>
        /// Null is ignored and the list is created on first use. Every contained receipt must have
        /// a Header, since the ordering reads Header.ReceiptNumber.
        /// </summary>
        public void AddContainingReceipt(AReceipt pReceipt)
        {
            if (pReceipt == null)
            {
                return;
            }

            if (ContainingReceipts == null)
            {
                ContainingReceipts = new ReceiptList();
            }

            ContainingReceipts.Add(pReceipt);
            // The sort works on a copy, so ContainingReceipts keeps insertion order while part
            // numbers follow receipt numbers.
            List<AReceipt> orderedList = ContainingReceipts.OrderBy(p => p.Header.ReceiptNumber).ToList();

            if (pReceipt is ATableReceipt)
            {
                (pReceipt as ATableReceipt).BelongsToInvoice = this;
            }

            //renumber all Balances to right parts
            Part = orderedList.Count + 1;
            // Example: receipts numbered 12, 7 and 9 become parts 1, 2 and 3 of 4, in the order 7,
            // 9, 12, and the invoice is part 4 of 4.
            TotalParts = orderedList.Count + 1;

            for (int i = 0; i < orderedList.Count; i++)
            {
                // A receipt that is not a table receipt still takes an index, so its part number
                // is skipped but still counted in TotalParts.
                if (orderedList[i] is ATableReceipt p)
                {
                    p.Part = i + 1;
                    p.TotalParts = ContainingReceipts.Count + 1;
                }
            }
        }

        public ReceiptList GetTaxedTabledBalances()
        {
            ReceiptList taxedBalances = new ReceiptList();

            if (ContainingReceipts != null)
            {
                foreach (AReceipt receipt in ContainingReceipts)
                {
                    // The returned list holds the same receipt objects, and it is empty when
                    // nothing is contained.
                    if (receipt is TableBalanceReceipt bp && bp.Taxes != null)
                    {
                        taxedBalances.Add(receipt);
                    }
                }
            }

            return taxedBalances;
        }
    }

    /// <summary>
    /// This class represents a Invoice in a Table-Context that is a Part of another
    /// Table - like a part-account. It has the information about the table it has
    /// been moved from.
    /// </summary>
    [Serializable]
    public class TableSplitInvoice : TableInvoice
    {
        public TableSplitInvoice()
        {
        }

        /// <summary>
        /// Shallow copy: Header, payment, positions and taxes are the source invoice's own objects,
        /// so changes through either invoice show in both. pInvoice must not be null.
        /// </summary>
        public TableSplitInvoice(TableInvoice pInvoice, long pSourceTable)
        {
            this.SourceTable = pSourceTable;
            this.Header = pInvoice.Header;
            this.Canceled = pInvoice.Canceled;
            this.BelongsToJournal = pInvoice.BelongsToJournal;
            this.Footer = pInvoice.Footer;
            this.GuestNumber = pInvoice.GuestNumber;
            this.InvoiceNumber = pInvoice.InvoiceNumber;
            this.IsClosed = pInvoice.IsClosed;
            this.ReceiptPayment = pInvoice.ReceiptPayment;
            this.Positions = pInvoice.Positions;
            this.TableNumber = pInvoice.TableNumber;
            this.Taxes = pInvoice.Taxes;
        }

        public long SourceTable { get; set; }
    }
}
