/*
 * Describes a location by name, address, VAT id and cash register. The constructor sets "not set"
 * strings and creates a new Adress and Cashregister, so a fresh Location already carries the
 * register's own defaults.
 */
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.Adress;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head
{
    public class Location
    {
        #region Constructors
        public Location()
        {
            name = "not set";
            address = new Adress();
            vat_id_number = "not set";
            cash_register = new Cashregister();
        }
        #endregion

        #region Properties
        public string name { get; set; }
        public Adress address { get; set; }
        public string vat_id_number { get; set; }
        public Cashregister cash_register { get; set; }
        #endregion
    }
}
