/*
 * Describes the buyer of a transaction. The constructor sets name, id and VAT id to "not set",
 * creates an empty Adress and picks BuyerType.Kunde. type is the read-only name of TypeAsEnum, so
 * serialized output carries the enum name while the enum itself is marked IgnoreDataMember.
 */
using System;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.Adress;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Head;
using Common_Journal.SimpleSerializer.Attributes;
using Common_Journal.SimpleSerializer.Converter;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Head
{
    [Serializable]
    public class Buyer
    {
        #region Constructors

        public Buyer()
        {
            name = "not set";
            id = "not set";
            TypeAsEnum = BuyerType.Kunde;
            adress = new Adress();
            vat_id_number = "not set";
        }

        #endregion
        #region Propertys

        public string name { set; get; }
        public string id { set; get; }


        private string mType;

        [IgnoreDataMember]
        public BuyerType TypeAsEnum { get; set; }

        public string type { get { return TypeAsEnum.ToString(); } }
        public Adress adress { set; get; }
        public string vat_id_number { set; get; }

        #endregion
    }
}
