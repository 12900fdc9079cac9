/*
 * Buyer of a transaction, prefilled by the constructor with placeholder text, BuyerType.Kunde and
 * a new address, so no field starts null.
 */
using System;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head
{
    [Serializable]
    public class Buyer
    {
        public Buyer()
        {
            //actual data may be sent later on
            name = "not set";
            id = "not set";
            TypeAsEnum = BuyerType.Kunde;
            adress = new General.Adress.Adress();
            vat_id_number = "not set";
        }

        public string name { get; set; }
        public string id { get; set; }
        /// <summary>
        /// Read-only and derived from TypeAsEnum on each read; set TypeAsEnum instead, which
        /// data-contract serialization skips.
        /// </summary>
        public string type
        {
            get
            {
                return TypeAsEnum.ToString();
            }
        }

        [IgnoreDataMember]
        public BuyerType TypeAsEnum { get; set; }

        public General.Adress.Adress adress { get; set; }
        public string vat_id_number { get; set; }
    }
}
