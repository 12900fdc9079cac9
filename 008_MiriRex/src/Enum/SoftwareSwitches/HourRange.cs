/*
 * Twenty-four one-hour slots where each value equals its starting hour, so casting an hour 0 to 23
 * picks its slot; for example 14 gives FourteenUntilFiveteen.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum HourRange
    {
        ZeroUntilOne,
        OneUntilTwo,
        TwoUntilThree,
        ThreeUntilFour,
        FourUntilFive,
        FiveUntilSix,
        SixUntilSeven,
        SevenUntilEigth,
        EightUntilNine,
        NineUntilTen,
        TenUntilEleven,
        ElevenUntilTwelve,
        TwelveUntilThirteen,
        ThirteenUntilFourteen,
        FourteenUntilFiveteen,
        FiveteenUntilSixteen,
        SixteenUntilSeventeen,
        SeventeenUntilEigthteen,
        EigthteenUntilNineteen,
        NineteenUntilTwenty,
        TwentyUntilTwentyOne,
        TwentyOneUntilTwentyTwo,
        TwentyTwoUntilTwentyThree,
        TwentyThreeUntilTwentyFour,
    }
}
