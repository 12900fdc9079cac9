/*
 * One business case of a cash statement: a type, a name and its amounts per VAT ID, with a total
 * over those amounts. The constructor sets a default name and an empty amounts list.
 */
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.Payment.CashamountByCurrency;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.BusinessCase
{
    public class BusinessCase
    {
        public BusinessCase()
        {
            name = "not further specified";
            amounts_per_vat_id = new AmountsPerVatID();
        }

        [IgnoreDataMember]
        public BCTypeEnum BcTypeEnum { get; set; }
        public string name { get; set; }
        public string type => BcTypeEnum.ToString();
        public int purchaser_agency_id { get; set; }
        public General.AmountsPerVatID amounts_per_vat_id { get; set; }

        /// <summary>
        /// Sum of incl_vat over all entries; 0 when amounts_per_vat_id is null.
        /// </summary>
        public decimal GetTotalAmount()
        {
            decimal lTotalAmount = 0.0M;
            if (amounts_per_vat_id != null)
            {
                lTotalAmount = amounts_per_vat_id.GetFullAmount();
            }

            return lTotalAmount;
        }
    }
}
