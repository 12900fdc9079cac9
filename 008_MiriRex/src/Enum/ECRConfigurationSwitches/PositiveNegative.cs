using System;

namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Positive is 0 and Negative is 1 by declaration order, so keep this order.
    /// </summary>
    public enum PositiveNegative
    {
        Positive,
        Negative
    }
}
