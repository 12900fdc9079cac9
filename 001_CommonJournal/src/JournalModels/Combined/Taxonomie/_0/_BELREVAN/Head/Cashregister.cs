/*
 * Holds one cash register's description for the taxonomy head: identifying strings, its software,
 * purchaser agencies, slaves and VAT definitions. The constructor fills the four strings with "not
 * set" and the currency with EUR, while the four object references start as null.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.Agency;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.Slaves;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.VatDefinition;
using Common_Journal.General.ISO;
using Common_Journal.SimpleSerializer.Converter;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head
{
    public class Cashregister
    {
        #region Constructors
        public Cashregister()
        {
            id = "not set";
            brand = "not set";
            model = "not set";
            serial_number = "not set";
            CurrencyCodeEnum = CurrencyCode.EUR;
        }
        #endregion

        #region Propertys
        public string id { get; set; }
        public string brand { get; set; }
        public string model { get; set; }
        public string serial_number { get; set; }

        [IgnoreDataMember]
        public CurrencyCode CurrencyCodeEnum { get; set; }

        /// <summary>
        /// Computed from CurrencyCodeEnum on every read and has no setter, so it carries the enum
        /// name (EUR by default) and data read back cannot set it.
        /// </summary>
        public string base_currency_code { get { return CurrencyCodeEnum.ToString(); } }

        public Software software { get; set; }
        public PurchaserAgencies purchaser_agencies { get; set; }
        public Slaves.Slaves slaves { get; set; }
        public VatDefinitions vat_definitions { get; set; }
        #endregion
    }
}
