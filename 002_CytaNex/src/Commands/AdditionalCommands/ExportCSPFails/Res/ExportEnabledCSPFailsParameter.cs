/*
 * Carries the single flag for the export-if-CSP-fails setting. A new instance starts with false.
 */
using CytaNex.Commands.General.Para;

namespace CytaNex.Commands.AdditionalCommands.ExportCSPFails.Res
{
    public class ExportEnabledCSPFailsParameter:AParameter
    {
        public bool EnableExportIfCSPFails { get; set; }
        public ExportEnabledCSPFailsParameter()
        { }
    }
}
