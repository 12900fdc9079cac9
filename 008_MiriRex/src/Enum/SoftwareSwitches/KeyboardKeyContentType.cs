/*
 * What a key holds: department (0, default), PLU, or function.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum KeyboardKeyContentType
    {
        Department,
        Plu,
        Function
    }
}
