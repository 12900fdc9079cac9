/*
 * Represents one row of BonKopf_ZahlartenTable, keyed by BON_ID together with ZAHLART_TYP and
 * ZAHLART_NAME. Its two amounts are held as text and converted on demand: BASISWAEH_BETRAG by the
 * base-currency getter and ZAHLWAEH_BETRAG by the foreign-currency getter.
 */
using System;
using CsvHelper.Configuration.Attributes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows
{
    public class BonKopf_ZahlartRow : ADSFinVKRow
    {
        public BonKopf_ZahlartRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }


        // ReSharper disable once InconsistentNaming
        [Index(3)]
        public String BON_ID { get; set; }

        // ReSharper disable once InconsistentNaming
        [Index(4)]
        public String ZAHLART_TYP { get; set; }

        // ReSharper disable once InconsistentNaming
        [Index(5)]
        public String ZAHLART_NAME { get; set; }

        // ReSharper disable once InconsistentNaming
        [Index(6)]
        public String ZAHLWAEH_CODE { get; set; }

        // ReSharper disable once InconsistentNaming
        [Index(7)]
        public String ZAHLWAEH_BETRAG { get; set; }

        // ReSharper disable once InconsistentNaming
        [Index(8)]
        public String BASISWAEH_BETRAG { get; set; }

        /// <summary>
        /// Empty text and any converter exception both give 0, so the table's control sum and
        /// SumUpByCashpointClosingAndPaymentTypeName count such amounts as 0.
        /// </summary>
        public decimal GetBaseCurrencyAmountAsDecimal()
        {
            decimal lRetVal=0;

            if (!String.IsNullOrEmpty(BASISWAEH_BETRAG))
            {
                try
                {
                    lRetVal = Common_Journal.Helper.Converter.ConvertHelper.StringToDecimal2(BASISWAEH_BETRAG);
                }
                catch (Exception)
                {
                    
                }
            }

            return lRetVal;
        }

        /// <summary>
        /// Nothing is checked or caught here, so whatever StringToDecimal3 does with null, empty or
        /// malformed text reaches the caller. This getter uses StringToDecimal3, while the base
        /// amount uses StringToDecimal2.
        /// </summary>
        public decimal GetForeignCurrencyAmountAsDecimal()
        {
            return Common_Journal.Helper.Converter.ConvertHelper.StringToDecimal3( ZAHLWAEH_BETRAG);
        }
    }
}
