/*
 * Carries one row of CashpointClosingTable: Z_KASSE_ID and Z_NR, MODELL_VERSION, START_ and
 * ENDE_SEQUENZNUMMER, name and address fields, LAND, STNR, USTID and two SUMME_ totals.
 * Z_ERSTELLUNG and ERSTELLUNG_ZEIT have private setters, so they can only be filled through the
 * DateTime setter or SetByDateTime. The stored DateTime is the value CashpointClosingTable sorts
 * on for its start and end dates.
 */
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing.Rows
{
    public class CashpointClosingRow : AIDEADescriptionRow
    {
        /// <summary>
        /// Written only by the DateTime setter; SetByDateTime leaves it untouched.
        /// </summary>
        private DateTime mDateTime;

        public string Z_KASSE_ID { get; set; }
        public long Z_NR { get; set; }
        public string MODELL_VERSION { get; set; }
        /// <summary>
        /// Marked IgnoreDataMember so that serializers honoring that attribute skip it; in the
        /// export, the two text columns carry the value instead.
        /// </summary>
        [IgnoreDataMember]
        public DateTime DateTime
        {
            get
            {
                return mDateTime;
            }
            set
            {
                mDateTime = value;
                // Fixed formats, so the exported text is the same whatever the machine's culture.
                Z_ERSTELLUNG = value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                ERSTELLUNG_ZEIT = value.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Fills the same two text columns as the DateTime setter, for example 14:05:07 for five
        /// past two in the afternoon. It does not store the DateTime, so the start and end dates of
        /// the table do not see it.
        /// </summary>
        public void SetByDateTime(DateTime pDate)
        {
            Z_ERSTELLUNG = pDate.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
            ERSTELLUNG_ZEIT = pDate.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public string Z_ERSTELLUNG { get; private set; }
        public string ERSTELLUNG_ZEIT { get; private set; }
        public long START_SEQUENZNUMMER { get; set; }
        public long ENDE_SEQUENZNUMMER { get; set; }
        public string NAME { get; set; }
        public string STRASSE { get; set; }
        public string PLZ { get; set; }
        public string ORT { get; set; }
        public CountryCode LAND { get; set; }
        public string STNR { get; set; }
        public string USTID { get; set; }
        public decimal SUMME_ZAHLUNGEN { get; set; }
        public decimal SUMME_BARZAHLUNGEN { get; set; }

        public CashpointClosingRow(AIDEADescriptionTable pOwner) : base(pOwner)
        { }

        public CashpointClosingRow() : base(null)
        {
            throw new NotImplementedException();
        }

        public override void AddCSVLine(string pCSVAsString)
        {
            throw new NotImplementedException();
        }

        public override string GetKeyAttributesValuesAsString()
        {
            throw new NotImplementedException();
        }
    }
}
