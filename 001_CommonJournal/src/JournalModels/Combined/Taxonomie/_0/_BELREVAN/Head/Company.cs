/*
 * Plain data holder for the company block: name, address, tax and VAT numbers and a location. The
 * empty constructor leaves every reference null.
 */
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.Adress;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head
{
    public class Company
    {
        #region Properties

        public string name { get; set; }
        public Adress address { get; set; }
        public string tax_number { get; set; }
        public string vat_id_number { get; set; }
        public Location location { get; set; }

        #endregion

        #region Constructors

        public Company()
        {
        }

        #endregion

    }
}
