/*
 * Amount is 0 and default; Unknown is 2, so unset reads as Amount.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum ChargeDiscountValueType
    {
        Amount,
        Percent,
        Unknown
    }
}
