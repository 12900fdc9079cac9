/*
 * Creation mode: Single (0, default) or Multiple (1).
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum CreationMode
    {
        Single,
        Multiple
    }
}
