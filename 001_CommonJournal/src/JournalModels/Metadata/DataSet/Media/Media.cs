/*
 * Holds a named group of tables for the metadata description.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Metadata.DataSet.Media
{
    [Serializable]
    public class Media 
    {
        public string Name { get; set; }

        /// <summary>
        /// Each list entry is written as its own Table element directly under Media, with no
        /// wrapping list element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Table")]
        public List<Table.Table> Tables { get; set; }

        /// <summary>
        /// Returns the first table whose Name matches exactly, with case-sensitive ordinal string
        /// equality. Returns null when Tables is null or no name matches.
        /// </summary>
        public Table.Table GetTableByName(string pTableName)
        {
            if (Tables != null)
            {
                foreach (Table.Table lTable in Tables)
                {
                    if (lTable.Name == pTableName)
                    {
                        return lTable;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Creates the list on first use, so adding works on a Media that has no tables yet.
        /// </summary>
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
