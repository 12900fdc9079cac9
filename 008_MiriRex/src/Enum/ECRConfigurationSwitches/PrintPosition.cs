/*
 * Two print positions; Short and Long are aliases holding the same values 0 and 1.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum PrintPosition
    {
        AfterTenderAmount,
        BeforeTotalAmount,

        // The names the drivers use.
        Short = AfterTenderAmount, Long = BeforeTotalAmount
    }
}
}
