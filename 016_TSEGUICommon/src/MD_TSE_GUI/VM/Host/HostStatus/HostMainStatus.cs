/*
 * Main host states; PoweredDown is the zero value, so it is the default.
 */
namespace MD_TSE_GUI.VM.Host.HostStatus
{
    public enum HostMainStatus
    {
        PoweredDown,
        FactoryDefault,
        Idle,
        TransactionPending,
        Uninitialized
    }
}
