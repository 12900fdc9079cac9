/*
 * Registration position kind: department (0, default) or PLU (1).
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum RegistrationPositionType
    {
        Department,
        Plu
    }
}
