using System;

namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// RealTime is 0 and TransactionOut is 1 by declaration order, so keep this order.
    /// </summary>
    public enum RealTimeTransactionEnd
    {
        RealTime,
        TransactionOut
    }
}
