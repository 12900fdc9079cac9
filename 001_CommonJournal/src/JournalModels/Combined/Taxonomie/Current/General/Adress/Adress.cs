/*
 * Postal address whose country is held as an enum and exposed by its name through country_code.
 * The constructor fills the three text fields with the placeholder "not set" and the country with
 * DEU, so a fresh address has no null text fields.
 */
using Common_Journal.General.ISO;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.General.Adress

{
    /// <summary>
    /// Addresse.
    /// </summary>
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
        public string country_code { get { return CountryCodeAsEnum.ToString(); } }

        [IgnoreDataMember] public CountryCode CountryCodeAsEnum { get; set; }
    }
}
