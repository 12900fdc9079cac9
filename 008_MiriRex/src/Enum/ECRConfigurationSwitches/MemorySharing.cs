namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// PLU memory share; the drivers read the four values as 200, 500, 800 or 1000 entries.
    /// </summary>
    public enum MemorySharing
    {
        ZeroPLU,
        TwohundredPLU,
        FivehundredPLU,
        ThousendPLU,

        // The names the drivers use.
        PLU_200 = ZeroPLU, PLU_500 = TwohundredPLU, PLU_800 = FivehundredPLU, PLU_1000 = ThousendPLU
    }
}
}
