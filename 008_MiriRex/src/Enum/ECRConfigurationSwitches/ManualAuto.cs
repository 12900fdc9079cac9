namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Manual or automatic mode; Manual is the default.
    /// </summary>
    public enum ManualAuto
    {
        Manual,
        Auto
    }
}
