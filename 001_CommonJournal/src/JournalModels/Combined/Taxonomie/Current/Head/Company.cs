/*
 * Plain data for the company behind the journal: name, address, tax and VAT numbers, and the
 * location that carries the cash register.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.Adress;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Head
{
    public class Company
    {
        public Company()
        {
        }

        public string name { get; set; }
        public Adress address { get; set; }
        public string tax_number { get; set; }
        public string vat_id_number { get; set; }
        public Location location { get; set; }
    }
}
