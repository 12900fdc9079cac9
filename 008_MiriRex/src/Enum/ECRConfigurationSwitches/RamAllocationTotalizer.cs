/*
 * Four totalizer allocation choices, 0 to 3, pairing with or without PLU against department or
 * grand totals.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum RamAllocationTotalizer
    {
        WitoutPluDepartmentTotals,
        WithPluDepartmentTotals,
        WithoutPluGranTotalPluTotals,
        WithPluGranTotalPluTotals
    }
}
}
