using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Agency;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Slaves;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Head
{
    /// <summary>
    /// Describes the main or master-cashregister.
    /// </summary>
    public class Cashregister
    {
        /// <summary>
        /// Placeholders let the head be written before real values are known. The currency defaults
        /// to EUR.
        /// </summary>
        public Cashregister()
        {
            id = "0";
            brand = "not set";
            model = "not set";
            serial_number = "not set";
            CurrencyCodeEnum = CurrencyCode.EUR;
        }

        public string id { get; set; }
        public string brand { get; set; }
        public string model { get; set; }
        public string serial_number { get; set; }

        /// <summary>
        /// Default-currency as iso-string-code
        /// </summary>
        public string base_currency_code
        {
            get
            {
                return CurrencyCodeEnum.ToString();
            }
        }

        /// <summary>
        /// Default-currency as iso-string-code
        /// </summary>
        [IgnoreDataMember]
        public CurrencyCode CurrencyCodeEnum { get; set; }

        #region related software

        public Software software { get; set; }

        #endregion

        #region purchaser-agencies

        /// <summary>
        /// Links specific receipt merchandize lines with lower sales-tax with the agency
        /// that actually is allowed to claim the tax.
        /// </summary>
        public PurchaserAgencies purchaser_agencies { get; set; }

        #endregion

        #region slave-cashregisters

        public Slaves.Slaves slaves { get; set; }

        #endregion

        #region vat-definitions

        public VatDefinitions vat_definitions { get; set; }

        #endregion
    }
}
