namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Whether a division symbol is printed.
    /// </summary>
    public enum DivisionSymbol
    {
        Att,
        None
    }
}
