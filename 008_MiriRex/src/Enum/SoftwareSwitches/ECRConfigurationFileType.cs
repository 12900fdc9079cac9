using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    /// <summary>
    /// ClerkFile is 0 and GraphicalFooterFile is 6, so add new file types at the end.
    /// </summary>
    public enum ECRConfigurationFileType
    {
        ClerkFile,
        DepartmentFile,
        ServiceModeFile,
        ProgrammingFile,
        PluFile,
        GraphicalHeaderFile,
        GraphicalFooterFile,
    }
}
