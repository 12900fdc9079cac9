using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// SalesOnly is 0 and AllTransaction is 1, with the same value layout as
    /// SalesOnlyAllTransition.
    /// </summary>
    public enum SalesOnlyAllTransaction
    {
        SalesOnly,
        AllTransaction,

        // The names the drivers use.
        AllTransactions = AllTransaction
    }
}
}
