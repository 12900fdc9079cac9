/*
 * Table invoice for a correction. It can be built from an existing invoice and adds a payment for
 * the correction next to the original payment taken over from that invoice.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice
{
    [Serializable]
    public class CorrectionTableInvoice : TableInvoice
    {
        public CorrectionTableInvoice()
        {
        }

        /// <summary>
        /// A null original throws ArgumentNullException instead of leaving an empty invoice.
        /// </summary>
        public CorrectionTableInvoice(TableInvoice pOriginalInvoice)
        {
            if (pOriginalInvoice == null)
            {
                throw new ArgumentNullException("pOriginalInvoice");
            }

            // Header is rebuilt through the ReceiptHeader constructor, while the other members,
            // Positions and ReceiptPayment among them, are assigned as they are. TableNumber,
            // IsClosed and Taxes are not taken over.
            Header = new ReceiptHeader(pOriginalInvoice.Header);
            BelongsToJournal = pOriginalInvoice.BelongsToJournal;
            Canceled = pOriginalInvoice.Canceled;
            Footer = pOriginalInvoice.Footer;
            GuestNumber = pOriginalInvoice.GuestNumber;
            InvoiceNumber = pOriginalInvoice.InvoiceNumber;
            ReceiptPayment = pOriginalInvoice.ReceiptPayment;
            Positions = pOriginalInvoice.Positions;
        }
        public Registration.General.Payment.ReceiptPayment CorrectionReceiptPayment { get; set; }
    }
}
