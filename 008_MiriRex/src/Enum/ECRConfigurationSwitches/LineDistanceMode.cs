namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Ten line spacing steps numbered 0 to 9. Each millimetre alias maps to one step in order, so
    /// _01_00mm equals ZeroFifty (0) and _03_25mm equals TwoSeventyFive (9).
    /// </summary>
    public enum LineDistanceMode
    {
        ZeroFifty,
        ZeroSeventyFive,
        One,
        OneTwentyFive,
        OneFivty,
        OneSeventyFive,
        Two,
        TwoTwentyFive,
        TwoFivty,
        TwoSeventyFive,

        // The names the drivers use.
        _01_00mm = ZeroFifty, _01_25mm = ZeroSeventyFive, _01_50mm = One, _01_75mm = OneTwentyFive, _02_00mm = OneFivty,
        _02_25mm = OneSeventyFive, _02_50mm = Two, _02_75mm = TwoTwentyFive, _03_00mm = TwoFivty, _03_25mm = TwoSeventyFive
    }
}
}
