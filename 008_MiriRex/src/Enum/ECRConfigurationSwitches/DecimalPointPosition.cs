namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Decimal place count shown by the number of letters.
    /// </summary>
    public enum DecimalPointPosition
    {
        X,
        Xx,
        Xxx,
        Xxxx,

        // The names the drivers use.
        _0 = X, _1 = Xx, _2 = Xxx, _3 = Xxxx
    }
}
}
