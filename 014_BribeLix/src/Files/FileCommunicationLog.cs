/*
 * Keeps an ordered list of CommunicationLogEntry records, which SBFileList appends to as it writes
 * and reads TSE files, each stamped with the local time of the call.
 */
using System;
using System.Collections.Generic;
using CytaNex.Helper.ByteList;


namespace BribeLix.Files
{
    public class FileCommunicationLog : List<CommunicationLogEntry>
    {
        public void AddWriteEntry(ByteList pData, SBFileType pType, string pNotes)
        {
            // The entry keeps the passed ByteList itself, so later changes to that list show up in
            // the log.
            Add(new CommunicationLogEntry() { Action = FileAction.Write, Content = pData, DateTime = DateTime.Now, SBFileType = pType, Notes = pNotes});
        }

        public void AddReadEntry(ByteList pData, SBFileType pType, string pNotes)
        {
            Add(new CommunicationLogEntry() { Action = FileAction.Read, Content = pData, DateTime = DateTime.Now, SBFileType = pType, Notes = pNotes });
        }

        public void RemoveLast()
        {
            // On an empty log nothing is removed, and GetLast below likewise returns null.
            if (this.Count > 0)
            {
                RemoveAt(Count - 1);
            }
        }

        public CommunicationLogEntry GetLast()
        {
            if (Count > 0)
            {
                return this[Count - 1];
            }
            return null;
        }


    }
}
