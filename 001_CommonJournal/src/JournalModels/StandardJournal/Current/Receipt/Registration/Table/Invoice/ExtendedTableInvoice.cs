/*
 * Table invoice with extra entries for date and time, location, reason, number of persons and a
 * flag for an additional invoice.
 */
using System;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice
{
    [Serializable]
    public class ExtendedTableInvoice : TableInvoice
    {
        public DateTime DateTime { get; set; }
        public string Location { get; set; }
        public string Reason { get; set; }
        public int NumberOfPersons { get; set; }
        public bool IsAdditionalInvoice { get; set; }

        public ExtendedTableInvoice()
        {
        }
    }
}
