using CytaNex.Commands.BaseCommands.Export.Filter;
using CytaNex.Helper.TarContainer;


namespace CytaNex.Commands.BaseCommands.Export.Filter.Client
{
    /// <summary>
    /// filters out all files, that are not fitting the selected client id
    /// </summary>
    public class ClientIDFilter : AExportFilter
    {
        public string ClientID { get; set; }

        /// <summary>
        /// Unlike DateFilter, a missing file, header or metadata drops the record.
        /// </summary>
        public override bool IsFilteredOut(TarContainerFile pCurrent)
        {
            if (pCurrent == null) { return true; }
            if(pCurrent.Header == null) { return true; }
            if (pCurrent.Metadata == null) { return true; }
            // Plain string equality, case-sensitive; a null ClientID keeps only files whose
            // metadata ClientID is also null.
            if(pCurrent.Metadata.ClientID == ClientID) { return false; }
            return true; 
        }
    }
}
