using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using System.Linq;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General
{
    /// <summary>
    /// every table class must derive from this base class
    /// </summary>
    public abstract class AAudiconAKOTable : Common_Journal.JournalModels.IDEADesctiptionStandard.General.AIDEADescriptionTable
    {
        /// <summary>
        /// Common base of the Audicon tables. It passes name, description and owner unchanged to
        /// AIDEADescriptionTable.
        /// </summary>
        protected AAudiconAKOTable(string pName, string pDescription, AIDEADescriptionModel pOwner) : base(pName, pDescription, pOwner)
        {
        }
    }
}
