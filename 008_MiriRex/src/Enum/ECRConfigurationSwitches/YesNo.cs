/*
 * Yes is 0 and No is 1, so the default is Yes, not No.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum YesNo
    {
        Yes,
        No
    }
}
}
