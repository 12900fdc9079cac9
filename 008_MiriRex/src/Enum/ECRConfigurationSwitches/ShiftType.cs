/*
 * Three shift choices numbered 0 to 2; Stay is the default.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum ShiftType
    {
        Stay,
        ItemEntry,
        Transaction
    }
}
}
