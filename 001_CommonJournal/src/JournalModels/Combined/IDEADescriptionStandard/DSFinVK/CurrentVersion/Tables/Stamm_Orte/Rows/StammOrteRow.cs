/*
 * A data row of the Stamm_Orte table holding one location record (name, street, postal code, town,
 * country and VAT ID) as strings. The Index attributes fix the CSV column positions of these
 * fields from 3 upward, and the base constructor ties each row to its owning table.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using CsvHelper.Configuration.Attributes;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte.Rows
{
    public class StammOrteRow : ADSFinVKRow
    {
        [Index(3)]
        public string LOC_NAME
        {
            get;
            set;
        }

        [Index(4)]
        public string LOC_STRASSE
        {
            get;
            set;
        }

        [Index(5)]
        public string LOC_PLZ
        {
            get;
            set;
        }

        [Index(6)]
        public string LOC_ORT
        {
            get;
            set;
        }

        [Index(7)]
        public string LOC_LAND
        {
            get;
            set;
        }

        [Index(8)]
        public string LOC_USTID
        {
            get;
            set;
        }

        /// <summary>
        /// The owner is handed to the base row and nothing else is set, so every location field
        /// starts as null.
        /// </summary>
        public StammOrteRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {

        }
    }
}
