using Common_Journal.JournalModels.Taxonomie.Current.Head;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Adress;
using Adress_ = GUI_Common_Journal.JournalModels.Taxonomie.Converter.TaxGUIConverter;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Location {
	/// <summary>
	/// The ViewModel for the Location
	/// </summary>
	public class LocationVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.Head.Location> {

		/// <summary>
		/// The Model containing all Data
		/// </summary>
		public Common_Journal.JournalModels.Taxonomie.Current.Head.Location Model { get; set; }

        private CashregisterVM mCashregister;

        private AdressVM mAdress;

		/// <summary>
		/// The Name of the Location
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The Adress of the Location
		/// </summary>
		public AdressVM Adress {
			get {
                if (this.mAdress == null)
					this.mAdress = new AdressVM( Adress_.TaxoAdress2Adress( this.Model.address ) );
                return this.mAdress;
			}
			set {
				this.mAdress = value;
				this.ThrowPropertyChangedEvent( "Adress" );
			}
		}

		/// <summary>
		/// The VatID of the person
		/// </summary>
		public string VatID { get; set; }

        /// <summary>
        /// The Cashregister
        /// </summary>
		public CashregisterVM Cashregister {
			get {
				// Built once; a later SetValues keeps the earlier cash register.
				if ( this.mCashregister == null ) this.mCashregister = new CashregisterVM( this.Model.cash_register );
				return this.mCashregister;
			}
			set {
				this.mCashregister = value;
				this.ThrowPropertyChangedEvent( "Cashregister" );
			}
		}

        /// <summary>
        /// Ctor init values
        /// </summary>
        /// <param name="pModel">Model containing the data</param>
		public LocationVM( Common_Journal.JournalModels.Taxonomie.Current.Head.Location pModel ) {
			this.SetValues( pModel );
		}

        /// <summary>
        /// Init values
        /// </summary>
        /// <param name="pModel">Model containing the data</param>
		public void SetValues( Common_Journal.JournalModels.Taxonomie.Current.Head.Location pModel ) {
            if (pModel == null)
            {
				// A null model is replaced so Model and the lazy getters always have an instance
				// to read.
				pModel = new Common_Journal.JournalModels.Taxonomie.Current.Head.Location();
			}
			this.Model = pModel;
            // A null or empty name shows the placeholder; Model.name itself is not changed.
            this.Name = string.IsNullOrEmpty( pModel.name ) ? "Unbekannter Name" : this.Model.name;
			this.VatID = this.Model.vat_id_number;
		}

        /// <summary>
        /// Gets the model containing all changes
        /// </summary>
        /// <returns>The Model</returns>
		public Common_Journal.JournalModels.Taxonomie.Current.Head.Location ToDataTransferObject()
		{
			return this.Model;
		}
	}
}
