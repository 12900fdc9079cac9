/*
 * Unit price symbol choice, Att (0, default) or Space (1).
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum UnitPriceSymbol
    {
        Att,
        Space
    }
}
}
