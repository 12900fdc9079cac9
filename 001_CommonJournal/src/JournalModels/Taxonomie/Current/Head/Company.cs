/*
 * Company data. The empty constructor leaves every member null, unlike Location, which builds its
 * nested objects.
 */
using System.Xml.Serialization;
using Common_Journal.JournalModels.Taxonomie.Current.General.Adress;

namespace Common_Journal.JournalModels.Taxonomie.Current.Head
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
