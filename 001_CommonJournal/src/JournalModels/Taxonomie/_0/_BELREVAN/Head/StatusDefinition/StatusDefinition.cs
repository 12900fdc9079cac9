using System;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.StatusDefinition
{
    /// <summary>
    /// Status entry; AsEnum is for in-process use only and is excluded from data-contract
    /// serialization.
    /// </summary>
    [Serializable]
    public class StatusDefinition
    {
        /// <summary>
        ///   unique ID (integer expected)
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        ///   Type of the status (string expexted)
        /// </summary>
        public String Type { get; set; }

        /// <summary>
        ///   Enumeral-Representation of the type (Only used in the framewoirk, not json serialized)
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public StatusDefinitionType AsEnum { get; set; }
    }
}
