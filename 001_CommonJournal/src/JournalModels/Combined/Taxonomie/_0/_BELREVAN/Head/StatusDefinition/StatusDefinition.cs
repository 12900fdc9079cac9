/*
 * Carries a status ID and a type string plus an enum value that IgnoreDataMember keeps out of
 * serialized output.
 */
using System;
using System.Runtime.Serialization;
using Common_Journal.SimpleSerializer.Converter;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.StatusDefinition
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
