using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    /// <summary>
    /// General is 0, PluFix is 1 and DepartmentFix is 2, so keep this declaration order.
    /// </summary>
    public enum FunctionType   
    {
        General,
        PluFix,
        DepartmentFix,

        // The names the drivers use.
        Macro, Department = DepartmentFix, Plu = PluFix
    }
}
