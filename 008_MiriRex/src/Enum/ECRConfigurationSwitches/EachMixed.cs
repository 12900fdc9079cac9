namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Two-way choice between Each (0) and Mixed (1).
    /// </summary>
    public enum EachMixed
    {
        Each,
        Mixed
    }
}
}
