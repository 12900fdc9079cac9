/*
 * Base for these tables: forwards pName.ToString() as the table name, which later becomes part of
 * each CSV file name.
 */
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General
{
    public abstract class AAudiconAKOTable : AIDEADescriptionTable
    {
        protected AAudiconAKOTable(AudiconTableNames pName, string pDescription, AIDEADescriptionModel pOwner) : base(pName.ToString(), pDescription, pOwner)
        {
        }
    }
}
