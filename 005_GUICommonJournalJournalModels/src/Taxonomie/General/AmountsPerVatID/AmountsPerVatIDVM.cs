/*
 * Wraps the per-VAT-ID amounts model and exposes its text form for display. SetValues replaces a
 * null model with an empty one and caches the model's ToString result in AsString.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.General.AmountsPerVatID
{
	using GUI_Common_Journal.Common;
	using Common_Journal.JournalModels.Taxonomie.Current.General;

	public class AmountsPerVatIDVM : ABaseVM, IConvertableViewModel<AmountsPerVatID>
	{
		public AmountsPerVatIDVM(AmountsPerVatID pModel)
		{
            this.SetValues(pModel);
        }

        private string mAsString;
        public string AsString
        {
            get
            {
                return this.mAsString;
            }
            set
            {
                this.mAsString = value;
                ThrowPropertyChangedEvent("AsString");
            }
        }


        public override string ToString()
        {
            // Reads the model on every call, unlike AsString, which holds the text captured when
            // SetValues last ran.
            return this.Model.ToString();
        }


        #region IConvertableViewModel Members
		public AmountsPerVatID Model { get; set; }

		public void SetValues(AmountsPerVatID pModel)
		{
            // The empty replacement keeps both AsString and ToString from reading a null
            // reference.
            if (pModel == null)
            {
                pModel = new AmountsPerVatID();
            }
            this.Model = pModel;
            this.AsString = this.Model.ToString();
		}
		#endregion


        #region IConvertableViewModel Members
        public AmountsPerVatID ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
	}
}
