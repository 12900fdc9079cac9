namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Two-state switch value where Off is 0 and On is 1.
    /// </summary>
    public enum OnOff
    {
        Off,
        On,
    }
}
}
