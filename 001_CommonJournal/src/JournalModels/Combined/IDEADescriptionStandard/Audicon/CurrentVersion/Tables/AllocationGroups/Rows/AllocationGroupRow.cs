/*
 * One row of the allocation-group table with two string columns, BON_ID and ABRECHNUNGSKREIS; the
 * owning table passed in is handed on to the ADSFinVKRow base.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.AllocationGroups.Rows
{
    public class AllocationGroupRow : ADSFinVKRow
    {
        public AllocationGroupRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }

        /// <summary>
        ///     BON_ID
        /// </summary>
        public string BON_ID { get; set; }

        /// <summary>
        ///     ABRECHNUNGSKREIS
        /// </summary>
        public string ABRECHNUNGSKREIS { get; set; }
    }
}
