/*
 * Abstract base for the MD_IDEA tables. It adds no members to AIDEADescriptionTable and passes the
 * name, description and owning model straight to the base constructor.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.MD_IDEA.General.Rows;
using System;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.MD_IDEA.General
{
    /// <summary>
    /// Every table must be an instance of this class
    /// </summary>
    public abstract class AMDIdeaTable:Common_Journal.JournalModels.IDEADesctiptionStandard.General.AIDEADescriptionTable
    {
        protected AMDIdeaTable(String pName, String pDescription, AIDEADescriptionModel pOwner) : base(pName, pDescription, pOwner)
        {
        }
    }
}
