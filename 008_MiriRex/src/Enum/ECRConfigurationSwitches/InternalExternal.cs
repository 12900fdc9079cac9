namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Location choice: internal (0) or external (1).
    /// </summary>
    public enum InternalExternal
    {
        Internal,
        External
    }
}
}
