using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    /// <summary>
    /// StaticSize is 0 and VariableSize is 1 by declaration order, so keep this order.
    /// </summary>
    public enum SizeType
    {
        StaticSize,
        VariableSize,

        // The names the drivers use.
        flat = StaticSize, multiplicated = VariableSize
    }
}
