namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Date order on printouts; DDMMYY is the default.
    /// </summary>
    public enum DateFormat
    {
        DDMMYY,
        MMDDYY
    }
}
