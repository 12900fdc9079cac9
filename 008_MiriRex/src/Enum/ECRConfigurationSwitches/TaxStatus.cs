/*
 * Taxable is 0, so an unset tax status reads as taxable.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum TaxStatus
    {
        Taxable,
        NonTaxable
    }
}
}
