/*
 * Four transfer directions; IncomingAndOutgoing is its own value 3, not a combination of flags.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum FileTransferDirection
    {
        Incoming,
        Outgoing,
        SaveOnly,
        IncomingAndOutgoing
    }
}
