/*
 * Two-way switch; With is 0, so the default is With.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum WithWithout
    {
        With,
        Without
    }
}
}
