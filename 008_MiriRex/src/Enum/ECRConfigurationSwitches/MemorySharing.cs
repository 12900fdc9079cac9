namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// PLU memory share: 0, 200, 500 or 1000 entries.
    /// </summary>
    public enum MemorySharing
    {
        ZeroPLU,
        TwohundredPLU,
        FivehundredPLU,
        ThousendPLU,
    }
}
