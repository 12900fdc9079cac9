/*
 * Weight unit, Gram being 0 and the default, Oz being 1.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum UnitWeight
    {
        Gram,
        Oz
    }
}
}
