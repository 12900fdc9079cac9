using System;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.Adress;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.Head
{
    /// <summary>
    /// Buyer of a transaction; defaults to type Kunde with "not set" placeholders, so no field is
    /// null after construction.
    /// </summary>
    [Serializable]
    public class Buyer
    {
        private string mType;

        public Buyer()
        {
            name = "not set";
            id = "not set";
            TypeAsEnum = BuyerType.Kunde;
            adress = new Adress();
            vat_id_number = "not set";
        }

        /// <summary>
        ///   Name of the buyer
        /// </summary>
        public string name { get; set; }

        /// <summary>
        ///   ID of the buyer
        /// </summary>
        public string id { get; set; }

        /// <summary>
        ///   Denomination of the buyer (text)
        /// </summary>
        public string type
        {
            // Read-only text form of the enum name; the type cannot be restored from JSON.
            get { return this.TypeAsEnum.ToString(); }
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        public BuyerType TypeAsEnum { get; set; }

        /// <summary>
        ///   Address of the buyer
        /// </summary>
        public Adress adress { get; set; }

        /// <summary>
        ///   VAT ID number of the buyer (optional - not mandatory)
        /// </summary>
        public string vat_id_number { get; set; }
    }
}
