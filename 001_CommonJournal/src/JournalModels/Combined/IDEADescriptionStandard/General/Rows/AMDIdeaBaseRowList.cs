/*
 * Abstract list of AMDIdeaBaseRow items that adds only a protected constructor for derived lists.
 */
using System.Collections.Generic;
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows
{
    public abstract class AMDIdeaBaseRowList : List<AMDIdeaBaseRow>
    {
        protected AMDIdeaBaseRowList()
        {
        }
    }
}
