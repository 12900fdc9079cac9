namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Print direction; Normal is the default value.
    /// </summary>
    public enum NormalReversed
    {
        Normal,
        Reversed
    }
}
