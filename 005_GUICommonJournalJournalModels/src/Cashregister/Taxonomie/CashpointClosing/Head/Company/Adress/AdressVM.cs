/*
 * Edits a taxpayer address in both directions. SetValues copies street, postal code, city and
 * country code from the model into change-notifying properties. ToDataTransferObject writes the
 * current values back into that same model instance before returning it. The country code is held
 * by an EnumSelectionVM created on first access, which SetValues uses to select the model's
 * country.
 */
using Common_Journal.General.ISO;
using Common_Journal.General.TaxpayerInfo;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.EnumSelection;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Adress
{
    public class AdressVM : ABaseVM, IConvertableViewModel<Common_Journal.General.TaxpayerInfo.Adress>
    {
        #region Private properties

        private EnumSelectionVM<CountryCode> mCountryCode;
        private string mCity;
        private string mPostalCode;
        private string mStreet;

        #endregion

        #region Constructors

        public AdressVM(Common_Journal.General.TaxpayerInfo.Adress pModel)
        {
            SetValues(pModel);
        }
        public string Street
        {
            get { return mStreet; }
            set
            {
                mStreet = value;
                ThrowPropertyChangedEvent("Street");
            }
        }
        public string PostalCode
        {
            get { return mPostalCode; }
            set
            {
                mPostalCode = value;
                ThrowPropertyChangedEvent("PostalCode");
            }
        }
        public string City
        {
            get { return mCity; }
            set
            {
                mCity = value;
                ThrowPropertyChangedEvent("City");
            }
        }
        public EnumSelectionVM<CountryCode> CountryCode
        {
            get
            {
                // Created on demand, so SetValues can select a country without any prior
                // assignment to this property.
                if (mCountryCode == null)
                {
                    mCountryCode = new EnumSelectionVM<CountryCode>();
                }
                return mCountryCode;
            }
            set
            {
                mCountryCode = value;
                ThrowPropertyChangedEvent("CountryCode");
            }
        }

        #endregion

        #region Public methods

        public Common_Journal.General.TaxpayerInfo.Adress Model { get; set; }

        public void SetValues(Common_Journal.General.TaxpayerInfo.Adress pModel)
        {
            // A null address is replaced by an empty one, so Model is non-null when
            // ToDataTransferObject writes into it.
            if (pModel == null)
                pModel = new Common_Journal.General.TaxpayerInfo.Adress();

            Model = pModel;

            Street = Model.Street;
            PostalCode = Model.PostalCode;
            City = Model.City;
            // The country is passed to the selection view model as an enum value taken from the
            // model's CountryCodeAsEnum.
            CountryCode.SelectItem(Model.CountryCodeAsEnum, false);
        }

        public Common_Journal.General.TaxpayerInfo.Adress ToDataTransferObject()
        {
            // Overwrites the model's fields with the edited values, so the returned object is the
            // held model itself, now changed; the country comes from the enum currently selected.
            Model.Street = Street;
            Model.PostalCode = PostalCode;
            Model.City = City;
            Model.CountryCodeAsEnum = CountryCode.GetEnum();

            return Model;
        }

        #endregion
    }
}
