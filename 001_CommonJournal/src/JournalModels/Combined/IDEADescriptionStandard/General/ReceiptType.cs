using System;
using System.Linq;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General
{
    /// <summary>
    /// Invoice is 0, not Unknown, so an unset ReceiptType reads as Invoice. Code must assign the
    /// type explicitly or unclassified data counts as an invoice. Unknown sits at position 4, so
    /// inserting before it changes its value.
    /// </summary>
    public enum ReceiptType
    {
        /// <summary>
        /// Regural receipt data, containing an invoice
        /// </summary>
        Invoice,

        /// <summary>
        /// No contact with PLUs. Used for communication.
        /// </summary>
        TableBalanceQuery,

        /// <summary>
        /// Generally all X Reports and related end of day information.
        /// </summary>
        AnyReport,

        /// <summary>
        /// Invoice in viod mode.
        /// </summary>
        VoidReceipt,

        /// <summary>
        /// Unknown type.
        /// </summary>
        Unknown,

        /// <summary>
        /// Open drawer access.
        /// </summary>
        DirectDrawerAccess,

        /// <summary>
        /// Programming or ROM transfers.
        /// </summary>
        Programming,

        /// <summary>
        /// Personal change fixed to table.
        /// </summary>
        ClerkChange,

        /// <summary>
        /// Delete machine memory.
        /// </summary>
        SalesClear,
        
        /// <summary>
        /// Maintanence and service receipts
        /// </summary>
        Service,

        /// <summary>
        /// Table query using mark Void.
        /// </summary>
        TableBalanceChanged,

        /// <summary>
        /// Light version of NoSale, correct waste of goods.
        /// </summary>
        WasteReceipt,

        /// <summary>
        /// Merges table balances. It sits between WasteReceipt and ProformaInvoice, so members
        /// after it keep their values only while this stays in place.
        /// </summary>
        TableMerge,

        /// <summary>
        /// Proforma invoice. (has financial effect)
        /// </summary>
        ProformaInvoice,

        /// <summary>
        /// Moving balance from a table to another one.
        /// </summary>
        TableChange,

        /// <summary>
        /// Spliting up a table by the positions it containes.
        /// </summary>
        TableSplit,

        /// <summary>
        /// Down payment.
        /// </summary>
        PartialReceipt,

        /// <summary>
        /// On demand or regular tax reports.
        /// </summary>
        FinancialZ1

    }

}
