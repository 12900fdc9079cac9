/*
 * Company location whose constructor fills every field, so a new Location holds placeholder text,
 * an empty address and a default Cashregister instead of nulls.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.Adress;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Head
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
