/*
 * Output target choices; value 0, the default, is SdCardAndPrint.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum PrintOutputLocation
    {
        SdCardAndPrint,
        SDCard,
        Print
    }
}
}
