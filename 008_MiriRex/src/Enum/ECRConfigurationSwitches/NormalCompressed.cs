namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Print width; Normal is the default value.
    /// </summary>
    public enum NormalCompressed
    {
        Normal,
        Compressed
    }
}
