/*
 * Holds one validation kind, FinancialReportRecalculation, which is 0 and the default.
 */
using System;

namespace MiriRex.Enum.Misc
{
    public enum ValidationType
    {
        FinancialReportRecalculation,
    }
}
