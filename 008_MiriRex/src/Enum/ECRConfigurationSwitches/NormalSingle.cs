namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Normal or single mode; Normal is the default.
    /// </summary>
    public enum NormalSingle
    {
        Normal,
        Single
    }
}
