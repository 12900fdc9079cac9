/*
 * View size: Long (0, default) or Short (1).
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum ViewSize
    {
        Long,
        Short
    }
}
