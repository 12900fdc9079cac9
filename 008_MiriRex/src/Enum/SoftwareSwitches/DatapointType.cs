/*
 * Datapoint kind: Amount (0, default) or Count (1).
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum DatapointType
    {
        Amount,
        Count,
    }
}
