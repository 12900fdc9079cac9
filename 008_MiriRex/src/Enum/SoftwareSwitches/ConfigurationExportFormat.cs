/*
 * Configuration export format: Excel (0, default) or PDF (1).
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum ConfigurationExportFormat
    {
        Excel,
        PDF
    }
}
