using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    /// <summary>
    /// Given different options of viewing the journal analysis
    /// </summary>
    public enum JournalAnalysisInterval
    {
        /// <summary>
        /// Hourly is 0 and ByHour is 6, so these are separate options with different values.
        /// </summary>
        Hourly,
        Dayly,
        Weekly,
        Monthy,
        ByWeekDay,
        SingleReport,
        ByHour
    }
}
