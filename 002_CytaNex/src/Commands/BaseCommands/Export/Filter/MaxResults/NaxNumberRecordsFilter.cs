using CytaNex.LogMessages;
using CytaNex.Helper.TarContainer;

namespace CytaNex.Commands.BaseCommands.Export.Filter.MaxResults
{
    /// <summary>
    /// defines that no more then x read request will be done within the export command
    /// </summary>
    public class NaxNumberRecordsFilter : AExportFilter
    {
        public int MaxRecords { get; set; }

        public override bool IsFilteredOut(TarContainerFile pCurrent)
        {
            // Never filters anything out, so every file passes; MaxRecords is only carried along
            // for the export command to read.
            return false; 
        }
    }
}
