/*
 * Row type for the Bon_Referenzen table that declares no fields of its own, so it carries only
 * what ADSFinVKRow supplies, bound to its owning table.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;



namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bon_Referenzen.Rows
{

    public class BonReferenzRow : ADSFinVKRow
    {

        public BonReferenzRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {

        }
    }
}
