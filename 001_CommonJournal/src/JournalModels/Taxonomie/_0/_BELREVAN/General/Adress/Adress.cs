/*
 * Postal address whose text fields default to "not set" and whose country defaults to DEU. The
 * serialized country_code is read-only and taken from the enum, which is itself excluded from
 * data-contract output.
 */
using System.Runtime.Serialization;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.Adress
{
    public class Adress
    {
        public Adress()
        {
            street = "not set";
            postal_code = "not set";
            city = "not set";
            CountryCodeAsEnum = Common_Journal.General.ISO.CountryCode.DEU;
        }

        public string street {get; set;}
        public string postal_code {get; set;}
        public string city {get; set;}
        public string country_code
        {
            get { return CountryCodeAsEnum.ToString(); }
        }

        [IgnoreDataMember]
        public CountryCode CountryCodeAsEnum { get; set; }
    }
}
