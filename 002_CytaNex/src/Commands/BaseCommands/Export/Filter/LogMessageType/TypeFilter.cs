/*
 * Export filter that keeps only tar entries whose metadata type equals the configured
 * CertifiedDataType.
 */
using CytaNex.Commands.BaseCommands.Export.Filter;
using CytaNex.Helper.TarContainer;
using CytaNex.LogMessages.Meta;
using System;

namespace CytaNex.Commands.BaseCommands.Export.Filter.LogMessageType
{
    public class TypeFilter : AExportFilter
    {
        public CertifiedDataType CertifiedDataType
        {
            get;
            set;
        }

        public override bool IsFilteredOut(TarContainerFile pCurrent)
        {
            // Entries with no file or no metadata are kept, which is the opposite of
            // TransactionIDFilter.
            if(pCurrent == null || pCurrent.Metadata == null)
            {
                return false;
            }
            if(pCurrent.Metadata.Type == CertifiedDataType)
            {
                return false;
            }
            return true;
        }
    }
}
