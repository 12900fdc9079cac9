/*
 * Location of a cash register. The constructor creates an Adress and a Cashregister, so their
 * placeholder defaults are present at once. The register's own sub-collections stay null.
 */
using Common_Journal.JournalModels.Taxonomie.Current.General.Adress;

namespace Common_Journal.JournalModels.Taxonomie.Current.Head
{
	public class Location
    {
        public Location()
        {
            name = "not set";
            address = new Adress();
            vat_id_number = "not set";
            cash_register = new Cashregister();
        }

        public string name { get; set; } 

        public Adress address { get; set; } 

        public string vat_id_number { get; set; } 


        public Cashregister cash_register { get; set; } 
    }
}
