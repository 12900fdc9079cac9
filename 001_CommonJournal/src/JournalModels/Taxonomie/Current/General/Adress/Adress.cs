/*
 * Postal address. The constructor fills in "not set" placeholders and DEU. country_code is a
 * read-only string rendered from CountryCodeAsEnum, and the enum itself is excluded from
 * data-contract serialization.
 */
using System.Runtime.Serialization;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Taxonomie.Current.General.Adress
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

        public string country_code { get { return CountryCodeAsEnum.ToString();} }

        [IgnoreDataMember]
        public CountryCode CountryCodeAsEnum { get; set; }
    }
}
