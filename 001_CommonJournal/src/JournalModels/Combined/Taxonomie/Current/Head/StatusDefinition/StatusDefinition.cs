/*
 * Status entry with a numeric ID and a type given both as a string and as an enum; the two are set
 * separately and nothing here keeps them in step.
 */
using System;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.StatusDefinition
{
    [Serializable]
    public class StatusDefinition
    {
        public int ID { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Type im Enum-Format
        /// </summary>
        [IgnoreDataMember] public StatusDefinitionType AsEnum { get; set; }
    }
}
