/*
 * Three price levels numbered 0 to 2; Price1 is the default value.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum PriceLevel
    {
        Price1,
        Price2,
        Price3
    }
}
}
