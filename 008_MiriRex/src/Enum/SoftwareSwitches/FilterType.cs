/*
 * Filter mode; FilterOff is 2, so an unset value means filter by date.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum FilterType
    {
        ByDate,
        ByBonNumber,
        FilterOff
    }
}
