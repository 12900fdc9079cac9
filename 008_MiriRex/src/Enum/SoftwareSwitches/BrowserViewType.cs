/*
 * Browser view mode: Normal (0, default) or Categories (1).
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum BrowserViewType
    {
        Normal,
        Categories
    }
}
