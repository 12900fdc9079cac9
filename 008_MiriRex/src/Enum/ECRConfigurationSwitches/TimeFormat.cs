using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// TwentyFourHours is 0 and TwelveHours is 1, so a default value selects 24-hour time.
    /// </summary>
    public enum TimeFormat
    {
        // 0h-24h
        TwentyFourHours,

        //12h
        TwelveHours,

        // The names the drivers use.
        _24H = TwentyFourHours, _12H = TwelveHours
    }
}
}
