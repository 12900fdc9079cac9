/*
 * Two-way sign switch; Plus is 0 and so the default value.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum PlusMinus
    {
        Plus,
        Minus
    }
}
}
