namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Print font size; NormalSize is the default.
    /// </summary>
    public enum FontSize
    {
        NormalSize,
        SmallSize
    }
}
