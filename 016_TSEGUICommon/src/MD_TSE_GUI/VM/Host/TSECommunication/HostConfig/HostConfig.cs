/*
 * Three host settings: whether transactions stay open or close early, which updates are sent, and
 * how long before they go.
 */
namespace MD_TSE_GUI.VM.Host.TSECommunication.HostConfig
{
    public enum TransactionNumberUsusage
    {
        LeaveTransactionOpenAsLongAsPossible,
        CloseTransactionAsSoonAsPossible
    }
    public enum UpdateBehavior
    {
        AlwaysSendUpdates,
        UpdatesWithTableAccountingOnly
    }
    public enum UpdateDelay
    {
        /// <summary>
        /// ManualOnly is the zero value, so an unset delay falls back to it.
        /// </summary>
        ManualOnly,
        Instant,
        FiveSeconds,
        FourtyFiveSeconds
    }
}
