/*
 * Follow-up extended invoice built from an existing one. It takes over header, taxes, positions,
 * numbers and payment, and is marked closed and additional.
 */
using System;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice
{
    [Serializable]
    public class SubsequentExtendedTableInvoice : ExtendedTableInvoice
    {
        public SubsequentExtendedTableInvoice()
        {

        }

        public SubsequentExtendedTableInvoice(ExtendedTableInvoice pExtendedInvoice)
        {
            // A null source throws NullReferenceException at the first member access. DateTime,
            // Location, Reason and NumberOfPersons are not taken over.
            var origin = pExtendedInvoice;
            Header = origin.Header;
            Taxes = origin.Taxes;
            Positions = origin.Positions;
            InvoiceNumber = origin.InvoiceNumber;
            TableNumber = origin.TableNumber;
            ReceiptPayment = origin.ReceiptPayment;
            IsClosed = true;
            IsAdditionalInvoice = true;
        }
    }
}
