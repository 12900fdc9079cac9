/*
 * Holds debug messages, each tagged with a DebugType, and a serializable list type that collects
 * them.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.General.DebugInformation
{
    [Serializable]
    public class DebugInformation
    {
        public DebugType Type { get; set; }
        public string Message { get; set; }
    }

    [Serializable]
    public class DebugInformationList : List<DebugInformation>
    {
        
    }
}
