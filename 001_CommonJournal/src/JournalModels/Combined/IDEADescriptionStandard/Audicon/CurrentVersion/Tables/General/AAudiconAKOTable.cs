/*
 * Audicon table base that turns the AudiconTableNames value into its name text via ToString before
 * passing it to AIDEADescriptionTable.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General
{
    public abstract class AAudiconAKOTable : AIDEADescriptionTable
    {
        protected AAudiconAKOTable(AudiconTableNames pName, string pDescription, AIDEADescriptionModel pOwner) :
            base(pName.ToString(), pDescription, pOwner)
        {
        }
    }
}
