/*
 * Report kinds Z1, Z2, X1, X2 and Artificial, numbered 0 to 4.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum ReportType
    {
        Z1,
        Z2,
        X1,
        X2,
        Artificial
    }
}
