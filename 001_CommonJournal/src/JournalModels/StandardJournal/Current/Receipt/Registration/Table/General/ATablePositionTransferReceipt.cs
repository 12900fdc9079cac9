/*
 * Table receipt base that adds the number of the target table for transfers.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General
{
    public class ATablePositionTransferReceipt : ATableReceipt
    {
        public long TargetTable { get; set; }
    }
}
