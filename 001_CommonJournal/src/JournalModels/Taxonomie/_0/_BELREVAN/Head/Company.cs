using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.Adress;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head
{
    /// <summary>
    /// Holder of the closing; nothing is initialised here, so name, address and location stay null
    /// until set.
    /// </summary>
    public class Company
    {
        public Company() {
        }

        /// <summary>
        ///   Name of the cash point closning holder, which corresponds to the registration.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        ///   Address of the cash point closing holder / establishment
        /// </summary>
        public Adress address { get; set; }

        /// <summary>
        ///   Tax number use at the northern subsection of the cash point closing holder.
        /// </summary>
        public string tax_number { get; set; }

        /// <summary>
        ///   VAT ID number of the shop (optional - not mandatory).
        /// </summary>
        public string vat_id_number { get; set; }

        public Location location { get; set; }
    }
}
