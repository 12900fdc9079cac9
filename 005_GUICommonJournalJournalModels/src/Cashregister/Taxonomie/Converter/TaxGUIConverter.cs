/*
 * Copies street, city, country code and postal code from a taxonomy address model into a new
 * taxpayer address object.
 */
namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.Converter
{
    public static class TaxGUIConverter
    {
        /// <summary>
        /// modelAddress must not be null, since its fields are read directly.
        /// </summary>
        public static Common_Journal.General.TaxpayerInfo.Adress TaxoAdress2Adress(Common_Journal.JournalModels.Combined.Taxonomie.Current.General.Adress.Adress modelAddress)
        {
            return new Common_Journal.General.TaxpayerInfo.Adress()
            {
                Street = modelAddress.street,
                City = modelAddress.city,
                CountryCodeAsEnum = modelAddress.CountryCodeAsEnum,
                PostalCode = modelAddress.postal_code
            };
        }
    }
}
