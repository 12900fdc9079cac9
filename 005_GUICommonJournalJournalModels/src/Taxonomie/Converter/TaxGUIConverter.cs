/*
 * Copies street, city, country code and postal code from a taxonomy address into a taxpayer-info
 * Adress. Any other fields of the result keep their defaults, and a null input throws
 * NullReferenceException on the first read.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.Converter
{
    using Common_Journal.General.TaxpayerInfo;

    public static class TaxGUIConverter
    {
        public static Adress TaxoAdress2Adress(Common_Journal.JournalModels.Taxonomie.Current.General.Adress.Adress modelAddress)
        {
            Adress toAddress = new Adress
            {
                 Street = modelAddress.street,
                 City = modelAddress.city,
                 CountryCodeAsEnum = modelAddress.CountryCodeAsEnum,
                 PostalCode = modelAddress.postal_code
            };

            return toAddress;
        }
    }
}
