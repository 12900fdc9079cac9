/*
 * Holds a table's column and record delimiters and its ordered column list. ToString lists the
 * columns one per line, and IsLastColumn checks a column's position in that list.
 */
using System.Collections.Generic;
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table
{
    [System.Serializable]
    public class VariableLength
    {
        public string ColumnDelimiter { get; set; }

        public string RecordDelimiter { get; set; }

        [System.Xml.Serialization.XmlElement("VariableColumn")]
        public List<VariableColumn> VariableColumn { get; set; }

        public override string ToString()
        {
            string lResult = "";
            if (VariableColumn != null)
            {
                foreach (VariableColumn item in VariableColumn)
                {
                    lResult += item + "\n";
                }
            }
            return lResult;
        }

        public bool IsLastColumn(VariableColumn pVariableColumn)
        {
            if (VariableColumn == null)
            {
                return false;
            }
            // IndexOf compares by reference here, since VariableColumn does not override Equals. A
            // column not in the list yields -1, which equals Count - 1 only when the list is
            // empty.
            return VariableColumn.IndexOf(pVariableColumn) == VariableColumn.Count - 1;
        }
    }
}
