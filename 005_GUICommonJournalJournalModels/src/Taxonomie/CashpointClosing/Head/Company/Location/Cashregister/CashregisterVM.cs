using Common_Journal.JournalModels.Taxonomie.Current.Head;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister.VatDefinitions;
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister {
	/// <summary>
	/// The ViewModel for the Cashregister
	/// </summary>
	public class CashregisterVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.Head.Cashregister> {

		/// <summary>
		/// The Model containing all Data
		/// </summary>
		public Common_Journal.JournalModels.Taxonomie.Current.Head.Cashregister Model { get; set; }

		/// <summary>
		/// Created from Model.vat_definitions on first read and kept afterwards.
		/// </summary>
		private VatDefinitionsVM mVatDefinitions;

		private string mAsString;

        /// <summary>
        /// Ctor init values
        /// </summary>
        /// <param name="pCashregister">Model containing the data</param>
		public CashregisterVM( Common_Journal.JournalModels.Taxonomie.Current.Head.Cashregister pCashregister ) {
			// A null argument is accepted; SetValues replaces it with a new Cashregister.
			this.SetValues( pCashregister );
		}

        /// <summary>
        /// ViewModel of the Vat Definitions
        /// </summary>
		public VatDefinitionsVM VatDefinitions {
			get {
            if (this.mVatDefinitions == null)
					this.mVatDefinitions = new VatDefinitionsVM ( this.Model.vat_definitions );
				return this.mVatDefinitions;
			}
			set {
				this.mVatDefinitions = value;
				this.ThrowPropertyChangedEvent( "VatDefinitions" );
			}
		}

        /// <summary>
        /// The Cashregister as string representation
        /// </summary>
		public string AsString {
			get { return this.mAsString; }
			set {
				this.mAsString = value;
				this.ThrowPropertyChangedEvent( "AsString" );
			}
		}

        /// <summary>
        /// Init values
        /// </summary>
        /// <param name="pModel">Model containing the data</param>
		public void SetValues( Common_Journal.JournalModels.Taxonomie.Current.Head.Cashregister pModel ) {
            if (pModel == null)
            {
				// Keeps Model non-null so the lazy VatDefinitions getter can read from it.
				pModel = new Common_Journal.JournalModels.Taxonomie.Current.Head.Cashregister();
			}
			this.Model = pModel;
			// AsString is set only here, so it shows the VAT definitions as they were at load
			// time.
			this.AsString = this.Model.vat_definitions.ToString();
		}

        /// <summary>
        /// Gets the model containing all changes
        /// </summary>
        /// <returns>The Model</returns>
		public Common_Journal.JournalModels.Taxonomie.Current.Head.Cashregister ToDataTransferObject()
		{
			return this.Model;
		}
	}
}
