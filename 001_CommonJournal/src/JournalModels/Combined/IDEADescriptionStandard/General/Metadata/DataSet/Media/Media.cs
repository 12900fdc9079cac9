/*
 * Groups the table descriptions of a dataset under a name. Tables may stay null until Add creates
 * it, and GetTableByName searches it in list order.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media
{
    [Serializable]
    public class Media
    {
        public string Name { get; set; }

        /// <summary>
        /// XmlSerializer writes each table as its own Table element directly under Media, with no
        /// wrapping list element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Table")]
        public List<Table.Table> Tables { get; set; }

        public Table.Table GetTableByName(string pTableName)
        {
            if (Tables != null)
            {
                foreach (Table.Table table in Tables)
                {
                    // The name comparison is exact and case-sensitive. With duplicate names the
                    // first one wins, and null comes back when nothing matches or Tables is null.
                    if (table.Name == pTableName)
                    {
                        return table;
                    }
                }
            }
            return null;
        }

        public void Add(Table.Table pTable)
        {
            if (Tables == null)
            {
                Tables = new List<Table.Table>();
            }
            Tables.Add(pTable);
        }
    }
}
