using System;

namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// SalesOnly is 0 and AllTransaction is 1, with the same value layout as
    /// SalesOnlyAllTransition.
    /// </summary>
    public enum SalesOnlyAllTransaction
    {
        SalesOnly,
        AllTransaction
    }
}
