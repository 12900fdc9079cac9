namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Print font size; NormalSize is the default.
    /// </summary>
    public enum FontSize
    {
        NormalSize,
        SmallSize,

        // The names the drivers use.
        Large = NormalSize, Small = SmallSize
    }
}
}
