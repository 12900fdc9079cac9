/*
 * Two tax print positions, 0 and 1; the aliases Left, AtTopLine and Right only rename them.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum TaxPrintPosition
    {
        BeforeTotal,
        AfterPayment,

        // The names the drivers use.
        Left = BeforeTotal, AtTopLine = BeforeTotal, Right = AfterPayment
    }
}
}
