/*
 * Charge or discount kind; Charge is 0 and the default.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum ChargeDiscount
    {
        Charge,
        Discount
    }
}
