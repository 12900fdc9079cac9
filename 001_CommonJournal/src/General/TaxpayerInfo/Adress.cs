/*
 * Postal address whose fields default to "not set" and whose country defaults to DEU; the country
 * is stored as an enum and exposed as its name text.
 */
using System.Runtime.Serialization;
using Common_Journal.General.ISO;

namespace Common_Journal.General.TaxpayerInfo
{
    public class Adress
    {
        public Adress()
        {
            Street = "not set";
            PostalCode = "not set";
            City = "not set";
            CountryCodeAsEnum = Common_Journal.General.ISO.CountryCode.DEU;
        }
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }

        public string CountryCode => CountryCodeAsEnum.ToString();

        [IgnoreDataMember]
        public Common_Journal.General.ISO.CountryCode CountryCodeAsEnum { get; set; }

        public override string ToString()
        {
            string str = "";

            // Fields are joined by single spaces with the country code last, so a default instance
            // prints "not set not set not set DEU".
            str+= Street + " " + PostalCode + " " + City + " " + CountryCode;

            return str;
        }
    }
}
