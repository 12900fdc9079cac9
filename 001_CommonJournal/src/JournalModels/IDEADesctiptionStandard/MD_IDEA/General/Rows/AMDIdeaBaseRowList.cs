using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using System.Collections.Generic;
using System.Linq;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.MD_IDEA.General.Rows
{
    /// <summary>
    /// every row must derive from this class
    /// </summary>
    public abstract class AMDIdeaBaseRowList:List<AMDIdeaBaseRow>
    {
        /// <summary>
        /// Protected, so only derived list types can be created.
        /// </summary>
        protected AMDIdeaBaseRowList()
        { }

    }
}
