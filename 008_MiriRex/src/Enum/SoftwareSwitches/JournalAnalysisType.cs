/*
 * Four journal analysis kinds numbered 0 to 3, FinancialReport being the default.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum JournalAnalysisType
    {
        FinancialReport,
        PluReport,
        DirectDepartmentReport,
        DepartmentReport,
    }
}
