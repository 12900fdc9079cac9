/*
 * Holds one business case of a cash statement: a name, an enum type exposed as a string, a
 * purchaser agency number and its amounts split by VAT ID. GetTotalAmount sums only the gross
 * (incl_vat) amounts of that list.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase
{
    public class BusinessCase
    {
        public BusinessCase()
        {
            name = "";
            amounts_per_vat_id = new AmountsPerVatID();
        }

        public BusinessCase(BusinessCase pOther)
        {
            BcTypeEnum = pOther.BcTypeEnum;
            name = pOther.name;
            purchaser_agency_id = pOther.purchaser_agency_id;
            // The copy gets a new list of new VatAmount items, so aggregating into this case later
            // does not change the amounts of pOther.
            amounts_per_vat_id = new AmountsPerVatID(pOther.amounts_per_vat_id);
        }

        /// <summary>
        /// Marked to be skipped by data-member serialization; the type property carries its name
        /// instead.
        /// </summary>
        [IgnoreDataMember] public BCTypeEnum BcTypeEnum { get; set; }

        /// <summary>
        /// Name der Aktion
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Typ der Aktion.
        /// </summary>
        public string type { get { return BcTypeEnum.ToString(); } }

        public int purchaser_agency_id { get; set; }

        /// <summary>
        /// Beträge pro Umsatzsteuerklasse (ID)
        /// </summary>
        public AmountsPerVatID amounts_per_vat_id { get; set; }

        /// <summary>
        /// Liefert die Gesamtsumme über alle Beträge
        /// </summary>
        public decimal GetTotalAmount()
        {
            // A null amount list yields 0 rather than an exception.
            decimal retVal = 0;
            if (amounts_per_vat_id != null)
            {
                retVal = amounts_per_vat_id.GetFullAmount();
            }
            return retVal;
        }
    }
}
