/*
 * Clerk filter mode, by name (0, default) or by clerk number.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum ClerkFilterType
    {
        ByName,
        ByClerkNumber
    }
}
