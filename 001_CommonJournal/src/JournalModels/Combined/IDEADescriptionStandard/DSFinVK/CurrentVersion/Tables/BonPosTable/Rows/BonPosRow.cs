/*
 * One line item of a transaction, with the three Z keys inherited from ADSFinVKRow and its own
 * fields at CsvHelper Index 3 to 20. Parsing comes from ADSFinVKRow.AddCSVLine. The three getters
 * turn the MENGE and STK_BR strings into decimals for the sums in BonPosTable.
 */
using CsvHelper;
using CsvHelper.Configuration.Attributes;
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

using Common_Journal.Helper.Converter;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.Rows
{
    public class BonPosRow : ADSFinVKRow
    {
        #region Properties

        /// <summary>
        /// Index values continue after the base class, which holds positions 0 to 2.
        /// </summary>
        [Index(3)]
        public string BON_ID { get; set; }

        [Index(4)]
        public string POS_ZEILE { get; set; }

        [Index(5)]
        public string GUTSCHEIN_NR { get; set; }

        [Index(6)]
        public string ARTIKELTEXT { get; set; }

        [Index(7)]
        public string POS_TERMINAL_ID { get; set; }

        [Index(8)]
        public string GV_TYP { get; set; }

        [Index(9)]
        public string GV_NAME { get; set; }

        [Index(10)]
        public string INHAUS { get; set; }

        [Index(11)]
        public string P_STORNO { get; set; }

        /// <summary>
        /// AGENTUR_ID is an int while the other fields are strings, so BonPosTable's six-argument
        /// lookup compares it numerically.
        /// </summary>
        [Index(12)]
        public int AGENTUR_ID { get; set; }

        [Index(13)]
        public string ART_NR { get; set; }

        [Index(14)]
        public string GTIN { get; set; }

        [Index(15)]
        public string WARENGR_ID { get; set; }

        [Index(16)]
        public string WARENGR { get; set; }

        [Index(17)]
        public string MENGE { get; set; }

        [Index(18)]
        public string FAKTOR { get; set; }

        [Index(19)]
        public string EINHEIT { get; set; }

        [Index(20)]
        public string STK_BR { get; set; }

        #endregion //Properties

        #region Constructor

        public BonPosRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }

        #endregion //Constructor

        #region Get*

        public decimal GetAmountAsDecimal()
        {
            return ConvertHelper.StringToDecimal3(MENGE);
        }

        public decimal GetItemPriceAsDecimal()
        {
            return ConvertHelper.StringToDecimal3(STK_BR);
        }

        /// <summary>
        /// The value is quantity times item price: for converted values 2 and 1.5 the result is 3.
        /// Both inputs go through the same converter, StringToDecimal3.
        /// </summary>
        public decimal GetValueAsDecimal()
        {
            decimal amount = GetAmountAsDecimal();
            decimal itemPrice = GetItemPriceAsDecimal();
            return (amount * itemPrice);
        }
        #endregion //Get*
    }
}
