using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// SquareMeter is 0 and SplitPrice is 1 by declaration order, so keep this order.
    /// </summary>
    public enum SquareMeterSplitPrice
    {
        SquareMeter,
        SplitPrice,

        // The names the drivers use.
        CheckSquareMeter = SquareMeter
    }
}
}
