namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Date order on printouts; DDMMYY is the default.
    /// </summary>
    public enum DateFormat
    {
        DDMMYY,
        MMDDYY,

        // The names the drivers use.
        Day_Month_Year = DDMMYY, Month_Day_Year = MMDDYY
    }
}
}
