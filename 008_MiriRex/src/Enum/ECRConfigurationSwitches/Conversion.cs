namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Domestic currency is 0, followed by foreign currencies one to four as 1 to 4.
    /// </summary>
    public enum Conversion
    {
        Domestic,
        ForeignCurrency1,
        ForeignCurrency2,
        ForeignCurrency3,
        ForeignCurrency4
    }
}
}
