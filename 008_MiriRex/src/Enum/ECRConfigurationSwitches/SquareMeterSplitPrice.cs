using System;

namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// SquareMeter is 0 and SplitPrice is 1 by declaration order, so keep this order.
    /// </summary>
    public enum SquareMeterSplitPrice
    {
        SquareMeter,
        SplitPrice
    }
}
