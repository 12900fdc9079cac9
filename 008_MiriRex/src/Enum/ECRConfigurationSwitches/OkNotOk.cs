namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Two-state answer; Ok is the default value.
    /// </summary>
    public enum OkNotOk
    {
        Ok,
        NotOk,

        // The names the drivers use.
        On = Ok
    }
}
}
