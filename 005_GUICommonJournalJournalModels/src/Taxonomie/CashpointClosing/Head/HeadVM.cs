using Common_Journal.JournalModels.Taxonomie.Current.Head;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company;
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head {
	/// <summary>
	/// The ViewModel for the head
	/// </summary>
	public class HeadVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.Head.Head> {

		/// <summary>
		/// The model containing all Data
		/// </summary>
		public Common_Journal.JournalModels.Taxonomie.Current.Head.Head Model { get; set; }

		private CompanyVM mCompany;

		private string mHeadAsString;

        /// <summary>
        /// Ctor init values
        /// </summary>
        /// <param name="pModel">Model</param>
		public HeadVM( Common_Journal.JournalModels.Taxonomie.Current.Head.Head pModel ) {
			// pModel must not be null, because SetValues reads its fields without a check.
			this.SetValues( pModel );
		}

        /// <summary>
        /// The head as string representation
        /// </summary>
		public string HeadAsString {
			get { return this.mHeadAsString; }
			set {
				this.mHeadAsString = value;
				this.ThrowPropertyChangedEvent( "HeadAsString" );
			}
		}

        /// <summary>
        /// Comapny ViewModel
        /// </summary>
		public CompanyVM Company {
			get {
            if (this.mCompany == null)
					this.mCompany = new CompanyVM( this.Model.company );
				return this.mCompany;
			}
			set {
				this.mCompany = value;
				this.ThrowPropertyChangedEvent( "Company" );
			}
		}

        /// <summary>
        /// Init values
        /// </summary>
        /// <param name="pModel">Model containing the data</param>
		public void SetValues( Common_Journal.JournalModels.Taxonomie.Current.Head.Head pModel ) {
			this.Model = pModel;
			// For example, start 1 and end 42 give "Date: <creation_date>", a line break, then "
			// Start: 1 End: 42", with a leading space on the second line.
			this.HeadAsString = "Date: " + this.Model.creation_date + "\n " +
				"Start: " + this.Model.start_sequence_number + " " +
				"End: " + this.Model.end_sequence_number;

		}

        /// <summary>
        /// Gets the model containing all changes
        /// </summary>
        /// <returns>The Model</returns>
		public Common_Journal.JournalModels.Taxonomie.Current.Head.Head ToDataTransferObject()
		{
			// Returned as is; HeadAsString is display-only and never written back.
			return this.Model;
		}
	}
}
