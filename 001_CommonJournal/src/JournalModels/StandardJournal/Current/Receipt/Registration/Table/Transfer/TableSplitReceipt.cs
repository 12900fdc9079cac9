/*
 * Transfer receipt type for splitting a table; the target table comes from
 * ATablePositionTransferReceipt.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer
{
    public class TableSplitReceipt : ATablePositionTransferReceipt
    {
    }
}
