namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Two-state answer; Ok is the default value.
    /// </summary>
    public enum OkNo
    {
        Ok,
        No,

        // The names the drivers use.
        Yes = Ok, Deny = No
    }
}
}
