namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Which caption form is used: long, short, or both.
    /// </summary>
    public enum CaptionType
    {
        Long,
        Short,
        ShortAndLong,
    }
}
