/*
 * Business case of a cash statement: a type, an optional name and purchaser agency ID, and amounts
 * per VAT ID whose sum is its total. BusinessCases.UpdateOrCreate uses the copy constructor to
 * store new cases.
 */
using Common_Journal.JournalModels.Taxonomie.Current.General;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase
{
    public class BusinessCase
    {
        public BusinessCase()
        {
            name = "";
            amounts_per_vat_id = new AmountsPerVatID();
        }

        /// <summary>
        /// Gives the copy its own new AmountsPerVatID instance built from pOther's instead of
        /// sharing it; a null pOther throws NullReferenceException.
        /// </summary>
        public BusinessCase(BusinessCase pOther)
        {
            BcTypeEnum = pOther.BcTypeEnum;
            name = pOther.name;
            purchaser_agency_id = pOther.purchaser_agency_id;
            amounts_per_vat_id = new AmountsPerVatID(pOther.amounts_per_vat_id);
        }

        /// <summary>
        /// DataContract serializers skip this property. Its value appears through the get-only type
        /// property, as the enum member name, or as the number in text for an undefined value.
        /// </summary>
        [IgnoreDataMember]
        public BCTypeEnum BcTypeEnum { get; set; }

        /// <summary>
        /// Optional
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// The term "type" is replaced by "BcTypeEnum" to make it easier to distinguish the value from "Type of object".
        /// </summary>
        public string type
        {
            get
            {
                var bcType = BcTypeEnum.ToString();
                return bcType;
            }
            
        }

        /// <summary>
        /// Optional
        /// </summary>
        public int purchaser_agency_id { get; set; }

        public AmountsPerVatID amounts_per_vat_id { get; set; }

        /// <summary>
        /// Returns 0 when amounts_per_vat_id is null, otherwise its GetFullAmount result.
        /// </summary>
        public decimal GetTotalAmount()
        {
            decimal sum = 0;

            if (amounts_per_vat_id != null)
                sum = amounts_per_vat_id.GetFullAmount();
            return sum;
        }
    }
}
