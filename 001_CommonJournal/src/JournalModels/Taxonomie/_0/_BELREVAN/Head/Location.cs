using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.Adress;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head
{
    /// <summary>
    /// Every member is filled in, so location.cash_register is never null on a newly built
    /// location.
    /// </summary>
    public class Location
    {
        public Location() {
            this.name = "not set";
            this.address = new Adress();
            this.vat_id_number = "not set";
            this.cash_register = new Cashregister();
        }

        /// <summary>
        ///   Name ot the location
        /// </summary>
        public string name { get; set; }

        /// <summary>
        ///   Address of the location of at the cash_register
        /// </summary>
        public Adress address { get; set; }

        /// <summary>
        ///   VAT ID number of the shop (optional - not mandatory).
        /// </summary>
        public string vat_id_number { get; set; }

        public Cashregister cash_register { get; set; }
    }
}
