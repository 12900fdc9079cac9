/*
 * Power-save timeout choices numbered 0 to 3; the alias names below reuse those same four values.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum PowerSaveMode
    {
        Off,
        FiveteenMinutes,
        ThirtyMinutes,
        SixtyMinutes,

        // The names the drivers use.
        Deactivated = Off, Min15 = FiveteenMinutes, Min30 = ThirtyMinutes, Min60 = SixtyMinutes
    }
}
}
