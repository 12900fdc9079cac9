/*
 * One tax row of a transaction line item, joined to BonPosRow by BON_ID and POS_ZEILE. Its gross,
 * net and tax amounts are stored as strings and converted to decimals on each call through
 * StringToDecimal3; the table's control sum uses the gross value.
 */
using System;
using CsvHelper;
using CsvHelper.Configuration.Attributes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

using Common_Journal.Helper.Converter;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST.Rows
{
    public class BonPosUstRow : ADSFinVKRow
    {
        #region Properties

        [Index(3)]
        public string BON_ID { get; set; }

        [Index(4)]
        public string POS_ZEILE { get; set; }

        /// <summary>
        /// UST_SCHLUESSEL is an int and part of the table key. If setting it from text throws,
        /// ADSFinVKRow.AddCSVLine logs the error and moves on to the next column.
        /// </summary>
        [Index(5)]
        public int UST_SCHLUESSEL { get; set; }

        [Index(6)]
        public string POS_BRUTTO { get; set; }

        [Index(7)]
        public string POS_NETTO { get; set; }

        [Index(8)]
        public string POS_UST { get; set; }

        #endregion //Properties

        #region Constructor

        public BonPosUstRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }

        #endregion //Constructor

        #region Get*

        public decimal GetNetAmountAsDecimal()
        {
            return ConvertHelper.StringToDecimal3(POS_NETTO);
        }

        public decimal GetGrossAmountAsDecimal()
        {
            return ConvertHelper.StringToDecimal3(POS_BRUTTO);
        }

        public decimal GetTaxAmountAsDecimal()
        {
            return ConvertHelper.StringToDecimal3(POS_UST);
        }

        #endregion //Get*
    }
}
