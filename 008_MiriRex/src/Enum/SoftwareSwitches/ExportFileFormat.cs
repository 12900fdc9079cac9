/*
 * Seven export formats numbered 0 to 6; Txt is the default.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum ExportFileFormat
    {
        Txt,
        IDEA,
        BinExport,
        ECRPackageSmall,
        ECRPackage,
        BonStyle,
        Excel
    }
}
