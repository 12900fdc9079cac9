namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Division symbol choice: Att or None.
    /// </summary>
    public enum DivisionSymbol
    {
        Att,
        None
    }
}
}
