/*
 * A cash-closing row whose extra columns are all text. They sit at IndexAttribute positions 3 to
 * 14 plus 18, leaving 15 to 17 unused by this class. The payment total is parsed from
 * Z_SE_ZAHLUNGEN each time it is asked for.
 */
using CsvHelper.Configuration.Attributes;
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows
{
    public class StammabschlussRow : ADSFinVKRow
    {
        /// <summary>
        /// The setter is private, so code outside this class can read the value but not assign it.
        /// </summary>
        [IndexAttribute(3)]
        public string Z_BUCHUNGSTAG { get; private set; }

        [IndexAttribute(4)]
        public string TAXONOMIE_VERSION { get; set; }

        [IndexAttribute(5)]
        public string Z_START_ID { get; set; }

        [IndexAttribute(6)]
        public string Z_ENDE_ID { get; set; }

        [IndexAttribute(7)]
        public string NAME { get; set; }

        [IndexAttribute(8)]
        public string STRASSE { get; set; }
        [IndexAttribute(9)]
        public string PLZ { get; set; }
        [IndexAttribute(10)]
        public string ORT { get; set; }
        [IndexAttribute(11)]
        public string LAND { get; set; }
        [IndexAttribute(12)]
        public string STNR { get; set; }
        [IndexAttribute(13)]
        public string USTID { get; set; }
        [IndexAttribute(14)]
        public string Z_SE_ZAHLUNGEN { get; set; }
        [IndexAttribute(18)]
        public string Z_SE_BARZAHLUNGEN { get; set; }

        public StammabschlussRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }

        /// <summary>
        /// Returns the total amount of the transaction
        /// </summary>
        public decimal GetTotalPaymentValue()
        {
            // A comma or a dot decimal separator parses the same in every locale.
            try
            {
                return Common_Journal.Helper.Converter.ConvertHelper.StringToDecimal3(this.Z_SE_ZAHLUNGEN);
            }
            catch (Exception)
            {
                // Any exception from parsing, whatever the content of Z_SE_ZAHLUNGEN, makes this
                // row count as zero instead of stopping the caller's summation.
                return Decimal.Zero;
            }
        }
    }
}
