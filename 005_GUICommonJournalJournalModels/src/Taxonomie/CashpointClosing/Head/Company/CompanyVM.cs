using Common_Journal.JournalModels.Taxonomie.Current.Head;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Adress;
using Adress_ = GUI_Common_Journal.JournalModels.Taxonomie.Converter.TaxGUIConverter;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Location;
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company {
	/// <summary>
	/// The ViewModel for the Company 
	/// </summary>
	public class CompanyVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.Head.Company> {

		/// <summary>
		/// The model containing all Data
		/// </summary>
		public Common_Journal.JournalModels.Taxonomie.Current.Head.Company Model { get; set; }

		/// <summary>
		/// Child view models are built once, on first read, from the Model current at that moment.
		/// </summary>
		private AdressVM mAdress;

		private string mAsString;

		private LocationVM mLocation;

		private string mName;

		private string mTaxID;

        /// <summary>
        /// Ctor init values
        /// </summary>
        /// <param name="pModel"> Model</param>
		public CompanyVM( Common_Journal.JournalModels.Taxonomie.Current.Head.Company pModel ) {
			// pModel must not be null, because SetValues reads its fields without a check.
			this.SetValues( pModel );
		}

        /// <summary>
        /// Tax ID number of company
        /// </summary>
		public string TaxID {
			get { return this.mTaxID; }
			set {
				this.mTaxID = value;
				this.ThrowPropertyChangedEvent( "TaxID" );
			}
		}

        /// <summary>
        /// Name as string
        /// </summary>
		public string Name {
			get { return this.mName; }
			set {
				this.mName = value;
				this.ThrowPropertyChangedEvent( "Name" );
			}
		}

        /// <summary>
        /// String represenation of the company
        /// </summary>
		public string AsString {
			get { return this.mAsString; }
			set {
				this.mAsString = value;
				this.ThrowPropertyChangedEvent( "AsString" );
			}
		}

        /// <summary>
        /// The Location of the company
        /// </summary>
		public LocationVM Location {
			get {
                if (this.mLocation == null)
                    this.mLocation = new LocationVM( this.Model.location );
				return this.mLocation;
			}
			set {
				this.mLocation = value;
				this.ThrowPropertyChangedEvent( "Location" );
			}
		}

        /// <summary>
        /// The Address of the company
        /// </summary>
		public AdressVM Adress {
			get {
				if ( this.mAdress == null )
					this.mAdress = new AdressVM( Adress_.TaxoAdress2Adress( this.Model.address ) );
				return this.mAdress;
			}
			set {
				this.mAdress = value;
				this.ThrowPropertyChangedEvent( "Adress" );
			}
		}

        /// <summary>
        /// Init values
        /// </summary>
        /// <param name="pModel">Model containing the data</param>
		public void SetValues( Common_Journal.JournalModels.Taxonomie.Current.Head.Company pModel ) {
			this.Model = pModel;

			// A null or empty name shows the placeholder, and the placeholder stays only in the
			// view model, since ToDataTransferObject returns Model untouched.
			this.Name = string.IsNullOrEmpty( this.Model.name ) ? "Name nicht bekannt" : this.Model.name;
			// Same rule for the tax number: the placeholder is never written back to Model.
			this.TaxID = string.IsNullOrEmpty( this.Model.tax_number ) ? "Steuernummer nicht bekannt" : this.Model.tax_number;
			this.AsString += this.Name + "( " + this.TaxID + ") \n";

		}

        /// <summary>
        /// Gets the model containing all changes
        /// </summary>
        /// <returns>The Model</returns>
		public Common_Journal.JournalModels.Taxonomie.Current.Head.Company ToDataTransferObject()
		{
			// Returned as is; Name, TaxID and AsString are not copied back.
			return this.Model;
		}
	}
}
