/*
 * Two-way switch between SalesOnly (0, default) and AllTransition (1).
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum SalesOnlyAllTransition
    {
        SalesOnly,
        AllTransition
    }
}
}
