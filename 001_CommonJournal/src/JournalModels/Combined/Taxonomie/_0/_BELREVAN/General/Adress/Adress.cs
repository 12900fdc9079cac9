/*
 * Postal address whose constructor sets the placeholder "not set" in each text field and country
 * DEU. country_code is the enum's name, e.g. "DEU".
 */
using System.Runtime.Serialization;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.Adress
{
    public class Adress
    {
        public Adress()
        {
            street = "not set";
            postal_code = "not set";
            city = "not set";
            CountryCodeAsEnum = CountryCode.DEU;
        }
        public string street { get; set; }
        public string postal_code { get; set; }
        public string city { get; set; }
        public string country_code => CountryCodeAsEnum.ToString();
        [IgnoreDataMember]
        public CountryCode CountryCodeAsEnum { get; set; }
    }
}
