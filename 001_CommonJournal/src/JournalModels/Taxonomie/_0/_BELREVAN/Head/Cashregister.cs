using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.Agency;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.VatDefinition;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head
{
    /// <summary>
    /// Register description inside a location; string fields start as "not set" and the currency as
    /// EUR, so a fresh instance never serializes them as null.
    /// </summary>
    public class Cashregister
    {
        public Cashregister()
        {
            this.id = "not set";
            this.brand = "not set";
            this.model = "not set";
            this.serial_number = "not set";
            this.CurrencyCodeEnum = CurrencyCode.EUR;
        }

        /// <summary>
        ///   Own unique cash register ID (Note: An alphanumeric key can be used.)
        /// </summary>
        public string id { get; set; }

        /// <summary>
        ///   Manufacturer of the cash register.
        /// </summary>
        public string brand { get; set; }

        /// <summary>
        ///   Model name of the cash register.
        /// </summary>
        public string model { get; set; }

        /// <summary>
        ///   Serial number of the cash register.
        /// </summary>
        public string serial_number { get; set; }

        /// <summary>
        /// Derived from CurrencyCodeEnum through the enum name; read-only, so it cannot be set back
        /// from JSON.
        /// </summary>
        public string base_currency_code
        {
            get { return this.CurrencyCodeEnum.ToString(); }
        }

        /// <summary>
        /// The enum itself stays out of data-contract serialization; only its text appears in
        /// output.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public CurrencyCode CurrencyCodeEnum { get; set; }

        public Software software { get; set; }

        public PurchaserAgencies purchaser_agencies { get; set; }

        public Slaves.Slaves slaves { get; set; }

        public VatDefinitions vat_definitions { get; set; }
    }
}
