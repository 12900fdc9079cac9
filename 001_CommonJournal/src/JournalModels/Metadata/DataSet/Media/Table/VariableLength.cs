/*
 * Holds the column delimiter and the columns of a variable-length table. Each column is serialized
 * as a repeated VariableColumn element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Metadata.DataSet.Media.Table
{

    [Serializable]
    public class VariableLength
    {
        public string ColumnDelimiter { get; set; }

        [XmlElement("VariableColumn")]
        public List<VariableColumn> VariableColumn { get; set; }
    }
}
