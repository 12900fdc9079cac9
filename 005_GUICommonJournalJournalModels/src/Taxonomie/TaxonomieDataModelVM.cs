/*
 * Wraps a taxonomy journal model. It exposes a cashpoint-closing list built lazily from
 * Model.CashPointClosings and forwards a data-origin's CashpointClosingReference to that list for
 * selection. SetValues clears the list, so the next read rebuilds it from the new model.
 */
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.Taxonomie.CashpointClosing;
using Common_Journal.JournalModels.Taxonomie.Current;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing;

namespace GUI_Common_Journal.JournalModels.Taxonomie
{
	public class TaxonomieDataModelVM : AJournalDataModelVM, IConvertableViewModel<TaxonomieJournalDataModel>
	{
		#region attributes

		private CashpointClosingListVM mCashpointClosings;

		#endregion
		#region constructors

		public TaxonomieDataModelVM(TaxonomieJournalDataModel pModel)
			: base(pModel)
		{
			this.SetValues(pModel);
		}

		#endregion
		#region procedures

		public override void SelectDataByDataOrigin(DataOriginInfoVM pPargs)
		{
			// pPargs and its Model must both be non-null, otherwise a NullReferenceException is
			// thrown. The reference is passed on even when it is null.
			CashpointClosingReference cashpointClosingReference = pPargs.Model.CashpointClosingReference;
			this.CashpointClosings.SelectByCashPointClosingReference(cashpointClosingReference);
		}

		#endregion
		#region properties

		public CashpointClosingListVM CashpointClosings
		{
			get
			{
				if(this.mCashpointClosings == null)
				{
					// Built from the current model on first read after construction or after
					// SetValues, so Model must be set beforehand.
					this.mCashpointClosings = new CashpointClosingListVM(this.Model.CashPointClosings);
				}

				return this.mCashpointClosings;
			}
			set
			{
				this.mCashpointClosings = value;
				this.ThrowPropertyChangedEvent("CashpointClosings");
			}
		}

		#endregion
		#region IConvertable

		public TaxonomieJournalDataModel Model { get; set; }

		public void SetValues(TaxonomieJournalDataModel pModel)
		{
			this.Model = pModel;
			// Clearing the list through the setter notifies bound views and makes the next read
			// rebuild it from the new model instead of keeping closings from the previous one.
			this.CashpointClosings = null;
		}


		public TaxonomieJournalDataModel ToDataTransferObject()
		{
			return this.Model;
		}

		#endregion
	}
}
