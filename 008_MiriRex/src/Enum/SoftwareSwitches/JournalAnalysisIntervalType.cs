/*
 * Interval kind: TimeInterval (0, default) or Group (1).
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum JournalAnalysisIntervalType
    {
        TimeInterval,
        Group
    }
}
