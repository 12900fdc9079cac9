namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Print style choice: normal (0) or compressed (1).
    /// </summary>
    public enum NormalCompressed
    {
        Normal,
        Compressed
    }
}
}
