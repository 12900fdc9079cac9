namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// PLU roles numbered 0 to 3, from Normal to Preparation.
    /// </summary>
    public enum PLUType2
    {
        Normal,
        CondimentAllowed,
        Condiment,
        Preparation,
    }
}
}
