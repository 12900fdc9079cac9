namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Repeat limit choice: no limit (0) or only once (1).
    /// </summary>
    public enum NoLimitOnlyOnce
    {
        NoLimit,
        OnlyOnce
    }
}
}
