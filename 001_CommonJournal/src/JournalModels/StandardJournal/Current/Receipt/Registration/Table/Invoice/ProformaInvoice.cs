/*
 * Table invoice subtype with no added members, so it inherits containing receipts and part
 * numbering unchanged.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice
{
    public class ProformaInvoice : TableInvoice
    {

    }
}
