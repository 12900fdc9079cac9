/*
 * List of description tables with a name lookup. GetByName returns the first table whose TableName
 * equals the argument under ordinal, case-sensitive string equality, or null when none matches.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.General
{
    /// <summary>
    /// list of tables
    /// </summary>
    public class AIDEADescriptionTableList : List<Common_Journal.JournalModels.IDEADesctiptionStandard.General.AIDEADescriptionTable>
    {
        public AIDEADescriptionTable GetByName(string pTableName)
        {
            foreach (var item in this)
            {
                if(item.TableName == pTableName)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
