namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Whether a price may be open, preset, or both.
    /// </summary>
    public enum OpenPreset
    {
        OpenAndPreset,
        PresetOnly,
        OpenOnly,

        // The names the drivers use.
        No, Open = OpenOnly, Preset = PresetOnly
    }
}
}
