/*
 * Represents one bon header record whose properties map through CsvHelper Index attributes to CSV
 * columns 3 to 22. It converts its textual gross turnover to a decimal for the table's control
 * sum.
 */
using CsvHelper.Configuration.Attributes;
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows
{
    public class BonkopfRow : ADSFinVKRow
    {
        [Index(3)]
        public string BON_ID { get; set; }

        [Index(4)]
        public long BON_NR { get; set; }

        [Index(5)]
        public string BON_TYP { get; set; }

        [Index(6)]
        public string BON_NAME { get; set; }

        [Index(7)]
        public string TERMINAL_ID { get; set; }

        [Index(8)]
        public string BON_STORNO { get; set; }

        [Index(9)]
        public string BON_START { get; set; }

        [Index(10)]
        public string BON_ENDE { get; set; }

        // ReSharper disable once InconsistentNaming
        [Index(11)]
        public string BEDIENER_ID { get; set; }

        [Index(12)]
        public string BEDIENER_NAME { get; set; }

        /// <summary>
        /// UMS_BRUTTO is kept as text, and GetTurnoverAsDecimal is the only place it is converted.
        /// </summary>
        [Index(13)]
        public string UMS_BRUTTO { get; set; }

        [Index(14)]
        public string KUNDE_NAME { get; set; }

        [Index(15)]
        public string KUNDE_ID { get; set; }

        [Index(16)]
        public string KUNDE_TYP { get; set; }

        [Index(17)]
        public string KUNDE_STRASSE { get; set; }

        [Index(18)]
        public string KUNDE_PLZ { get; set; }

        [Index(19)]
        public string KUNDE_ORT { get; set; }

        [Index(20)]
        public string KUNDE_LAND { get; set; }

        [Index(21)]
        public string KUNDE_USTID { get; set; }

        [Index(22)]
        public string BON_NOTIZ { get; set; }



        /// <summary>
        /// TERMINAL_ID starts as "0", and KUNDE_NAME, KUNDE_ID, KUNDE_STRASSE, KUNDE_PLZ and
        /// KUNDE_ORT start as empty strings; KUNDE_TYP, KUNDE_LAND and KUNDE_USTID stay null until
        /// set.
        /// </summary>
        public BonkopfRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
            TERMINAL_ID = "0";
            KUNDE_NAME = "";
            KUNDE_ID = "";
            KUNDE_STRASSE = "";
            KUNDE_PLZ = "";
            KUNDE_ORT = "";
        }

       

        /// <summary>
        /// Returns 0 for empty or unparsable turnover. A decimal comma or point is read the same on
        /// every machine.
        /// </summary>
        public decimal GetTurnoverAsDecimal()
        {
            if (String.IsNullOrEmpty(UMS_BRUTTO))
                return 0;

            // Turnover is read with StringToDecimal3, while BonKopf_ZahlartRow reads its
            // BASISWAEH_BETRAG with StringToDecimal2. Any converter exception is swallowed and
            // control falls through to return 0.
            try
            {
                return Common_Journal.Helper.Converter.ConvertHelper.StringToDecimal3(UMS_BRUTTO);
            }
            catch (Exception)
            {

            }

            return 0;
        }
    }
}
