namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Character printed for multiplication.
    /// </summary>
    public enum MultiplicationSymbol
    {
        Cross,
        Star
    }
}
