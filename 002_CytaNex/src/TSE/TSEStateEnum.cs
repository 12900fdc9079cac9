/*
 * Connection status of the device, where an unset value reads as Connected.
 */
namespace CytaNex.TSE
{
    public enum TSEStateEnum
    {
        Connected = 0,
        NotConnected = 1
    }
}
