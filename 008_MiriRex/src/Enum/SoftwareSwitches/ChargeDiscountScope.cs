/*
 * Scope of a charge or discount; Unknown is 2, so the default is Item.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum ChargeDiscountScope
    {
        Item,
        Sum,
        Unknown
    }
}
