/*
 * How a price prints: total amount (0, default), unit price, or not at all.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum PricePrintType
    {
        TotalAmount,
        UnitPrice,
        NoPrint
    }
}
}
