/*
 * Represents one pairing of a BON_ID with an ABRECHNUNGSKREIS value, held in CSV columns 3 and 4.
 */
using CsvHelper.Configuration.Attributes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis.Rows
{
    public class BonKopf_AbrKreisRow : ADSFinVKRow
    {
        /// <summary>
        /// Nothing is initialized here, so both properties stay null until they are set or filled
        /// from CSV.
        /// </summary>
        public BonKopf_AbrKreisRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }


        // ReSharper disable once InconsistentNaming
        [Index(3)]
        public string BON_ID { get; set; }

        // ReSharper disable once InconsistentNaming
        [Index(4)]
        public string ABRECHNUNGSKREIS { get; set; }
    }
}
