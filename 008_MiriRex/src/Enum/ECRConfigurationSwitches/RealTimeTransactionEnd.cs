using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// RealTime is 0 and TransactionOut is 1 by declaration order, so keep this order.
    /// </summary>
    public enum RealTimeTransactionEnd
    {
        RealTime,
        TransactionOut,

        // The names the drivers use.
        TransactionEnd = TransactionOut
    }
}
}
