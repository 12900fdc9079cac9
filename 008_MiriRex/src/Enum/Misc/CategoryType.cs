/*
 * Nine category kinds numbered 0 to 8; NoCateory is 0 and so the default.
 */
using System;

namespace MiriRex.Enum.Misc
{
    public enum CategoryType
    {
        NoCateory,
        RootCategory,
        P1,
        P1_Range,
        P2,
        P2_Range,
        AggregatingCategory,
        UnknownCategory,
        Header
    }
}
