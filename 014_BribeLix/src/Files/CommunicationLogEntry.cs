/*
 * Records one read or write on a TSE file: when it happened, which file type, the action, the
 * bytes involved and a free-text note.
 */
using System;
using CytaNex.Helper.ByteList;


namespace BribeLix.Files
{
    public class CommunicationLogEntry
    {
        public DateTime DateTime { get; set; }

        public SBFileType SBFileType {get;set;}

        public FileAction Action {get;set;}

        public ByteList Content { get; set; }

        public string Notes { get; set; }

        public override string ToString()
        {
            var ret = "";
            // The time is printed on a 12-hour clock with an AM/PM marker.
            ret += $"DateTime: {DateTime.ToString("MM/dd/yyyy hh:mm:ss.fff tt")}\n";
            ret += $"SBFileType: {SBFileType.ToString()}\n";
            ret += $"Notes: {Notes}\n";
            ret += $"Action: {Action.ToString()}\n";
            // Content must be non-null here, or reading Count throws.
            ret += $"length: {Content.Count.ToString()} bytes \n";
            ret += $"Content: {Content}\n";
            return ret;
        }
    }
}
