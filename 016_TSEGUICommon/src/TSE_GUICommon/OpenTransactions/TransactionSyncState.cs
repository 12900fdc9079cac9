/*
 * Open-transaction sync progress; NotSynced, the zero value, is the default.
 */
namespace TSE_GUICommon.OpenTransactions
{
    public enum TransactionSyncState
    {
        NotSynced,
        InProgress,
        Synced
    }
}
