namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Digit limit choices from NoLimit (0) up to SevenDigits (7).
    /// </summary>
    public enum Halo
    {
        NoLimit,
        OneDigit,
        TwoDigits,
        ThreeDigits,
        FourDigits,
        FiveDigits,
        SixDigits,
        SevenDigits
    }
}
}
