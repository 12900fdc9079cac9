/*
 * Describes one column by name, description and data type. Numeric or AlphaNumeric is set, and the
 * other stays null.
 */
using System;

namespace Common_Journal.JournalModels.Metadata.DataSet.Media.Table
{
    [Serializable]
    public class VariableColumn
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Numeric Numeric { get; set; }
        public AlphaNumeric AlphaNumeric { get; set; }
        /// <summary>
        /// Marked to be skipped by XmlSerializer, so this value never appears in the serialized
        /// output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int MaxLength { get; set; }
    }
}
