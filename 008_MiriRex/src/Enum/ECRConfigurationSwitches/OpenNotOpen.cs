namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Open or not open; Open is the default value.
    /// </summary>
    public enum OpenNotOpen
    {
        Open,
        NotOpen
    }
}
