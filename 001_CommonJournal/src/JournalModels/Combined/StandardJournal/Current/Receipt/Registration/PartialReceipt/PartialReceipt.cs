using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PartialReceipt
{
    /// <summary>
    /// This class represents a special partial Receipt which is detailed about some
    /// or all items(positions) of a table.
    /// </summary>
    public class PartialReceipt : DirectRegistrationReceipt
    {
        /// <summary>
        /// Part is 1-based and runs up to TotalParts, matching the numbering done on table
        /// invoices.
        /// </summary>
        public int Part { get; set; }

        public int TotalParts { get; set; }
    }
}
