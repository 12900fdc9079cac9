using System;

namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Off is 0, then each longer timeout takes the next value, up to SixtyMinutes at 3.
    /// </summary>
    public enum PowerSaveMode
    {
        Off,
        FiveteenMinutes,
        ThirtyMinutes,
        SixtyMinutes
    }
}
