/*
 * Four diagram kinds numbered 0 to 3, with Column as default.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum DiagramType
    {
        Column,
        Line,
        Area,
        Bar
    }
}
