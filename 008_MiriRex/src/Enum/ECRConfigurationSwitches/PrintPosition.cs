using System;

namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// AfterTenderAmount is 0 and BeforeTotalAmount is 1 by declaration order, so keep this order.
    /// </summary>
    public enum PrintPosition
    {
        AfterTenderAmount,
        BeforeTotalAmount
    }
}
