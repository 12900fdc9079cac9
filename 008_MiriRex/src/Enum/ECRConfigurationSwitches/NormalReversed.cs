namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Print direction choice: normal (0) or reversed (1).
    /// </summary>
    public enum NormalReversed
    {
        Normal,
        Reversed
    }
}
}
