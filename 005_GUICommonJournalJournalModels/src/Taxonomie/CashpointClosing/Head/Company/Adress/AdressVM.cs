/*
 * Wraps an address model so a view can edit it. SetValues copies street, postal code, city and
 * country from the model into bindable properties, and each setter raises a change notification.
 * ToDataTransferObject writes those values back into the same model instance and returns it. Edits
 * reach the model only when ToDataTransferObject is called.
 */
using Common_Journal.General.ISO;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.EnumSelection;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Adress {
    using Common_Journal.General.TaxpayerInfo;

    /// <summary>
    /// Data Context for Adress
    /// </summary>
    public class AdressVM : ABaseVM, IConvertableViewModel<Adress> {

        public Adress Model { get; set; }

        /// <summary>
        /// Created on first read by the CountryCode getter, so it is never null when read.
        /// </summary>
        private EnumSelectionVM<CountryCode> mCountryCode;

        private string mCity;

        private string mPostalCode;

        private string mStreet;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="pModel">Model containing all data</param>
        public AdressVM( Adress pModel ) {
            this.SetValues( pModel );
        }

        /// <summary>
        /// Street
        /// </summary>
        public string Street {
            get { return this.mStreet; }
            set {
                this.mStreet = value;
                this.ThrowPropertyChangedEvent( "Street" );
            }
        }

        /// <summary>
        /// Postalcode
        /// </summary>
        public string PostalCode {
            get { return this.mPostalCode; }
            set {
                this.mPostalCode = value;
                this.ThrowPropertyChangedEvent( "PostalCode" );
            }
        }

        /// <summary>
        /// City
        /// </summary>
        public string City {
            get { return this.mCity; }
            set {
                this.mCity = value;
                this.ThrowPropertyChangedEvent( "City" );
            }
        }

        /// <summary>
        /// ISO-countrycode
        /// </summary>
        public EnumSelectionVM<CountryCode> CountryCode {
            get {
                // The constructor calls SetValues, which reads CountryCode before anything assigns
                // this field, so the getter must create the selection here.
                if( this.mCountryCode == null ) {
                    this.mCountryCode = new EnumSelectionVM<CountryCode>();
                }
                return this.mCountryCode;
            }
            set {
                this.mCountryCode = value;
                this.ThrowPropertyChangedEvent( "CountryCode" );
            }
        }

        /// <summary>
        /// Sets all fields
        /// </summary>
        /// <param name="pModel">Model containing all data</param>
        public void SetValues( Adress pModel ) {
            // A null model is replaced by an empty Adress with the country set to AT, so Model is
            // never null afterwards and ToDataTransferObject can write into it.
            if( pModel == null ) {
                pModel = new Adress();
                pModel.CountryCodeAsEnum = global::Common_Journal.General.ISO.CountryCode.AT;
            }
            this.Model = pModel;
            this.Street = this.Model.Street;
            this.PostalCode = this.Model.PostalCode;
            this.City = this.Model.City;
            // Moves the selection to the model's country rather than replacing the selection
            // object.
            this.CountryCode.SelectItem( this.Model.CountryCodeAsEnum, false );
        }

        /// <summary>
        /// Returns the Model containing all Changes
        /// </summary>
        /// <returns>Model</returns>
        public Adress ToDataTransferObject() {
            // Overwrites the fields of the model held since SetValues, so the caller gets that
            // same instance back.
            this.Model.Street = this.Street;
            this.Model.PostalCode = this.PostalCode;
            this.Model.City = this.City;
            this.Model.CountryCodeAsEnum = this.CountryCode.GetEnum();

            return this.Model;
        }
    }

}
