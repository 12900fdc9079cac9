namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Multiplication symbol choice: a cross (0) or a star (1).
    /// </summary>
    public enum MultiplicationSymbol
    {
        Cross,
        Star
    }
}
}
