namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Print style choice: normal, double height or compressed, numbered 0 to 2.
    /// </summary>
    public enum NormalDoubleHeightCompressed
    {
        Normal,
        DoubleHeight,
        Compressed
    }
}
}
