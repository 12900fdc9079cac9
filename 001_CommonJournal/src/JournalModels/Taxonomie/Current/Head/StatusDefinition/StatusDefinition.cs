/*
 * Status definition holding an id, a type string and an enum. The enum is excluded from
 * data-contract serialization, and no code here keeps Type and AsEnum in step.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Taxonomie.Current.Head.StatusDefinition
{
    [Serializable]
    public class StatusDefinition
    {
        public int ID { get; set; } 

        public string Type { get; set; }

        [IgnoreDataMember]
        public StatusDefinitionType AsEnum { get; set; }

    }
}
