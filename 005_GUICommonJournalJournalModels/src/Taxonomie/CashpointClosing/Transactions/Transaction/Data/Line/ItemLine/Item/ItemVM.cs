using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Taxonomie.General.AmountsPerVatID;
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.ItemLine.Item {
	/// <summary>
	/// The ViewModel for the Item
	/// </summary>
	public class ItemVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line.Item> {

		/// <summary>
		/// The Model containing all Data
		/// </summary>
		public Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line.Item Model { get; set; }

		/// <summary>
		/// The three amount lists are each built once, on first read, from the matching per-VAT-ID
		/// collection of Model.
		/// </summary>
		private AmountsPerVatIDVM mAmountsPerVatId;

        private AmountsPerVatIDVM mExtraAmountPerVatID;
				
        private AmountsPerVatIDVM mDiscountPerVatID;
				
        /// <summary>
		/// Ctor init values
		/// </summary>
		/// <param name="pModel">Model containing the data</param>
		public ItemVM( Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line.Item pModel ) {
			this.SetValues( pModel );
		}
		
		/// <summary>
		/// Amounts per Vat ID VM
		/// </summary>
		public AmountsPerVatIDVM AmountsPerVatId {
			get {
				if ( this.mAmountsPerVatId == null )
					this.mAmountsPerVatId = new AmountsPerVatIDVM ( this.Model.base_amounts_per_vat_id );
				return this.mAmountsPerVatId;
			}
			set {
				this.mAmountsPerVatId = value;
				this.ThrowPropertyChangedEvent( "AmountsPerVatId" );
			}
		}
		
		 /// <summary>
		/// Extra Amount Per Vat ID VM
		/// </summary>
		public AmountsPerVatIDVM ExtraAmountPerVatID {
			get {
				if( this.mExtraAmountPerVatID == null )
					this.mExtraAmountPerVatID = new AmountsPerVatIDVM( this.Model.extra_amounts_per_vat_id );
				return this.mExtraAmountPerVatID;
			}
			set {
				this.mExtraAmountPerVatID = value;
				this.ThrowPropertyChangedEvent( "ExtraAmountPerVatID" );
			}
		}
		
		 /// <summary>
		/// Discount Per Vat ID
		/// </summary>
		public AmountsPerVatIDVM DiscountPerVatID {
			get {
				if( this.mDiscountPerVatID == null )
					this.mDiscountPerVatID = new AmountsPerVatIDVM( this.Model.discounts_per_vat_id );
				return this.mDiscountPerVatID;
			}
			set {
				this.mDiscountPerVatID = value;
				this.ThrowPropertyChangedEvent( "DiscountPerVatID" );
		}
        }

        /// <summary>
        /// Init values
        /// </summary>
        /// <param name="pModel">Model containing the data</param>
		public void SetValues( Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line.Item pModel ) {
            if (pModel == null)
            {
                // A null model is replaced so the lazy getters always have an Item to read from.
                pModel = new Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line.Item();
            }
            this.Model = pModel;
        }

        /// <summary>
        /// Gets the model containing all changes
        /// </summary>
        /// <returns>The Model</returns>
		public Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line.Item ToDataTransferObject()
		{
			// Returned as is; the amount view models are not folded back into it.
			return this.Model;
		}
	}
}
