namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Print style; Normal is the default value.
    /// </summary>
    public enum NormalDoubleHeightCompressed
    {
        Normal,
        DoubleHeight,
        Compressed
    }
}
