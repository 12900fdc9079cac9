namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Whether a device is built in or attached.
    /// </summary>
    public enum InternalExternal
    {
        Internal,
        External
    }
}
