/*
 * Models one row of Z_GV_Typ, which holds a business-case total for one closing. The amounts are
 * stored as strings and read back as decimals through ConvertHelper.StringToDecimal3. The row's
 * key string is extended with agency, type and name.
 */
using Common_Journal.Helper.Converter;
using CsvHelper.Configuration.Attributes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp.Rows
{
    public class GVTypRow : ADSFinVKRow
    {
        [Index(3)]
        public string GV_TYP { get; set; }
        [Index(4)]
        public string GV_NAME { get; set; }
        /// <summary>
        /// AGENTUR_ID and UST_SCHLUESSEL are ints and are matched numerically in the table's
        /// lookup. The amount columns are text.
        /// </summary>
        [Index(5)]
        public int AGENTUR_ID { get; set; }
        [Index(6)]
        public int UST_SCHLUESSEL { get; set; }
        [Index(7)]
        public string Z_UMS_BRUTTO { get; set; }
        [Index(8)]
        public string Z_UMS_NETTO { get; set; }
        [Index(9)]
        public string Z_UST { get; set; }

        public GVTypRow(Z_GV_TypTable pOwner) : base(pOwner)
        {
        }

        public decimal GetGrossAmountAsDecimal()
        {
            return ConvertHelper.StringToDecimal3(Z_UMS_BRUTTO);
        }
        
        public decimal GetNetAmountAsDecimal()
        {
            return ConvertHelper.StringToDecimal3(Z_UMS_NETTO);
        }
        
        public decimal GetTaxAmountAsDecimal()
        {
            return ConvertHelper.StringToDecimal3(Z_UST);
        }

        /// <summary>
        /// Appends "|agency|type|name" to the base key string. For example, agency 0, type "Umsatz"
        /// and name "Umsatz" add "|0|Umsatz|Umsatz". UST_SCHLUESSEL is not part of this string.
        /// </summary>
        public override string GetKeyAttributesValuesAsString()
        {
            return base.GetKeyAttributesValuesAsString() + "|" + AGENTUR_ID.ToString() + "|" + GV_TYP + "|" + GV_NAME;
        }
    }
}
