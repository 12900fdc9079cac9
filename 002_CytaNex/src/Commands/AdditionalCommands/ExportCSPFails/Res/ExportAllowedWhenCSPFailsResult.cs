/*
 * Result type for the export-if-CSP-fails command. It adds no fields to AResult.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.AdditionalCommands.ExportCSPFails.Res
{
    public class ExportAllowedWhenCSPFailsResult: AResult
    {
        public ExportAllowedWhenCSPFailsResult()
        { }

    }
}
