/*
 * Two-way sign switch where Positive is 0, the default for unset fields.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum PositiveNegative
    {
        Positive,
        Negative
    }
}
}
