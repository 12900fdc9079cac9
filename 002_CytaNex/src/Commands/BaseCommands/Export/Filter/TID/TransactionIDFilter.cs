/*
 * Export filter that keeps only transaction log entries whose transaction ID lies within an
 * inclusive number range.
 */
using CytaNex.Commands.BaseCommands.Export.Filter;
using CytaNex.Helper.TarContainer;
using CytaNex.LogMessages.Meta;
using System;

namespace CytaNex.Commands.BaseCommands.Export.Filter.TID
{
    public class TransactionIDFilter : AExportFilter
    {
        public long TransactionID
        {
            get;
            set;
        }


        public long TransactionNumberStart
        {
            get;
            set;
        }


        public long TransactionNumberEnd
        {
            get;
            set;
        }


        public override bool IsFilteredOut(TarContainerFile pCurrent)
        {
            // Entries with no file or no metadata are dropped.
            if (pCurrent == null || pCurrent.Metadata == null)
            {
                return true;
            }
            // Any entry that is not a transaction log is dropped, so enabling this filter removes
            // all other log types from the export.
            if(pCurrent.Metadata.Type != CertifiedDataType.LogTra)
            {
                return true;
            }
            long transactionID = pCurrent.Metadata.TransactionID;
            // Both bounds are inclusive. With start 5 and end 7, IDs 5, 6 and 7 are kept and 8 is
            // dropped; with both bounds left at 0, only ID 0 passes.
            if (transactionID >= TransactionNumberStart && transactionID <= TransactionNumberEnd)
            {
                return false;
            }
            return true;
        }
    }
}
