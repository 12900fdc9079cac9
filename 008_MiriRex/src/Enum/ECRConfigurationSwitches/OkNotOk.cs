namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Two-state answer; Ok is the default value.
    /// </summary>
    public enum OkNotOk
    {
        Ok,
        NotOk
    }
}
