/*
 * Sort order: by date (0, default) or by receipt number.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum SortType
    {
        ByDate,
        ByReceiptNumber
    }
}
