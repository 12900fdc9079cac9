/*
 * Internal enum naming Excel tabs, from keyboard layout to clerk system settings; it is visible
 * only within this assembly.
 */
namespace DALNETEC_Core.Service.Configuration.Export
{
    enum ExcelTab
    {
        KeyboardLayout,

        Departments,

        DepartmentGroups,

        Plu,

        Clerks,

        PluPopUpList,

        MakroList,

        FunctionList,

        System,

        HeaderFooter,

        ClerkSystemConfig
    }
}
