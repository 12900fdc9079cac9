namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Line spacing from 0.50 to 2.75 in 0.25 steps, value 0 to 9.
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
    }
}
