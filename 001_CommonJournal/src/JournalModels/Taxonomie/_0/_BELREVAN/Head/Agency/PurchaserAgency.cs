using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.Adress;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.Agency
{
    /// <summary>
    ///   Purchaser agency.
    ///   The tax adminstration can store information on business partners for which the cash point closing holder
    ///   assumes the accounting in the purchaser agency. This information must be stored in the head, after the company
    ///   object. If no business is processed via accounting agents, the agency object is transferred as an empty array to
    ///   the tax administration and stored there.
    /// </summary>
    public class PurchaserAgency
    {
        /// <summary>
        ///   Unique ID of the buyer agency. (Note: An alphanumeric key can be used.).
        /// </summary>
        public int id { get; set; }

        /// <summary>
        ///   Name of buyer agency.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        ///   Address of buyer agency
        /// </summary>
        public Adress address { get; set; }

        /// <summary>
        ///   Tax number of buyer agency.
        /// </summary>
        public string tax_number { get; set; }

        /// <summary>
        ///   VAT ID number of the agency. (Optional - not mandatory.)
        /// </summary>
        public string vat_id_number { get; set; }
    }
}
