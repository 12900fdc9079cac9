namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Whether a price may be open, preset, or both.
    /// </summary>
    public enum OpenPreset
    {
        OpenAndPreset,
        PresetOnly,
        OpenOnly,
    }
}
