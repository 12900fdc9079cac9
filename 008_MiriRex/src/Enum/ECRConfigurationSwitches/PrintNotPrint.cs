/*
 * Print/not-print switch; Print is 0, so an unset value means Print.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum PrintNotPrint
    {
        Print,
        NotPrint
    }
}
}
