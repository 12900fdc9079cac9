/*
 * Holds the statistics of one interpreter pass, the elapsed time and the number of entries read,
 * and excludes both from XML and data-contract serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.General.Interpreter.InterpreterMetadata
{
    public class InterpreterMetadata
    {
        [IgnoreDataMember]
        [XmlIgnore]
        public TimeSpan Duration { get; set; }

        [IgnoreDataMember]
        [XmlIgnore]
        public int EntriesInterpreted { get; set; }
    }
}
