/*
 * Lists PLU types as an enum nested in ECRConfigurationSwitches.
 */
using System;

//PLU Type

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum PLUType
    {
        /// <summary>
        /// Value 0, so an unset PLUType defaults to Normal.
        /// </summary>
        Normal,
        CondimentAllowed,
        Condiment,
        Preparation
    }
}
}
