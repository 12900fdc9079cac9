/*
 * Cash register description. The constructor fills in "not set" placeholders, the string id "0"
 * and EUR. base_currency_code is rendered from the enum, which is excluded from data-contract
 * serialization. software, purchaser_agencies, slaves and vat_definitions stay null until they are
 * assigned.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Taxonomie.Current.Head.Agency;
using Common_Journal.JournalModels.Taxonomie.Current.Head.Slaves;
using Common_Journal.JournalModels.Taxonomie.Current.Head.VatDefinition;

namespace Common_Journal.JournalModels.Taxonomie.Current.Head
{
    public class Cashregister
    {

        public Cashregister()
        {
            id = "0";
            brand= "not set";
            model= "not set";
            serial_number = "not set";
            CurrencyCodeEnum = CurrencyCode.EUR;
        }

        public  string id { get; set; }

        public string brand { get; set; }

        public string model { get; set; }

        public string serial_number { get; set; }

        public string base_currency_code { get { return CurrencyCodeEnum.ToString();} }
        [IgnoreDataMember]
        public CurrencyCode CurrencyCodeEnum { get; set; }
        public Software software { get; set; }

        public PurchaserAgencies purchaser_agencies { get; set; }

        public Slaves.Slaves slaves { get; set; }


        public VatDefinitions vat_definitions { get; set; }
    }
}
