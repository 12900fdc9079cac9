/*
 * Table receipts that record a table's balance together with the balance before it. The changed
 * variant also carries a list of the changed positions. Both have parameterless constructors, so
 * ChangedPositions is null until assigned.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance
{
    [Serializable]
    public class TableBalanceReceipt : ATableReceipt
    {
        public TableBalanceReceipt() { }
        public decimal Balance { get; set; }
        public decimal OldBalance { get; set; }
    }
    [Serializable]
    public class TableBalanceChangedReceipt : TableBalanceReceipt
    {
        public RegistrationReceiptPositionList ChangedPositions { get; set; }

        public TableBalanceChangedReceipt()
        {
        }
    }
}
