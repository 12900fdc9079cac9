/*
 * Table receipt for moving tables between two clerks. It records the clerk giving, the clerk
 * receiving, the balance receipt of each moved table and the total amount moved. With the
 * parameterless constructor all members start unset, so TransferedTables is null until assigned.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Line;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;
using Helper_Versioning;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer
{
    [Serializable]
    public class ClerkTableTransferReceipt : ATableReceipt
    {
        public List<TableBalanceChangedReceipt> TransferedTables { get; set; }
        public decimal TotalAmountTransfered { get; set; }
        public Clerk ToClerk { get; set; }
        public Clerk FromClerk { get; set; }

        public ClerkTableTransferReceipt() { }
    }
}
