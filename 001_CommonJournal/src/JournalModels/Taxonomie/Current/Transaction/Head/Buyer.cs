/*
 * Describes the buyer on a transaction head, starting every text field at the placeholder "not
 * set", the type at Kunde and the address at a new Adress.
 */
using System;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Taxonomie.Current.General.Adress;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.Head
{
    [Serializable]
    public class Buyer
    {
        public Buyer()
        {
            this.name = "not set";
            this.id = "not set";
            this.TypeAsEnum = BuyerType.Kunde;
            this.adress = new Adress();
            this.vat_id_number = "not set";
        }

        public string name { get; set; }
        public string id { get; set; }

        /// <summary>
        /// Serialized as the enum's name, while TypeAsEnum itself is kept out of data-contract
        /// output.
        /// </summary>
        public string type
        {
            get { return this.TypeAsEnum.ToString(); }
        }

        [IgnoreDataMember]
        public BuyerType TypeAsEnum { get; set; }

        public Adress adress { get; set; }

        private string mType;
       
        public string vat_id_number { get; set; }
    }
}
