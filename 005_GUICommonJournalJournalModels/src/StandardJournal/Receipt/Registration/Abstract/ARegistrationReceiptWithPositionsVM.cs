/*
 * Adds a list of receipt positions to a cancelable registration receipt view model. The positions
 * list is built from the receipt's position data on first read and then cached. Model here is a
 * separate property from the Model of derived levels; the constructor fills it after the base
 * constructor has run, and ToDataTransferObject returns that stored object unchanged.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Payment;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Abstract;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Taxes;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract
{
	public abstract class ARegistrationReceiptWithPositionsVM : ACancelableRegistrationReceiptVM, IConvertableViewModel<RegistrationReceiptWithPositions>
	{
		private ReceiptPositionListVM mPositions;
		protected ARegistrationReceiptWithPositionsVM(RegistrationReceiptWithPositions pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
		{
			this.SetValues(pDTO);
		}
		public ReceiptPositionListVM Positions
		{
			get
			{
				if (this.mPositions == null)
				{
					// Every list this getter creates gets its aggregated list made visible; a list
					// assigned through the setter keeps whatever visibility it already has.
					this.mPositions = new ReceiptPositionListVM(this.Model.Positions, this) { AggregatedListVisibility = System.Windows.Visibility.Visible };
				}
				return this.mPositions;
			}
			set
			{
				this.mPositions = value;
				this.ThrowPropertyChangedEvent("Positions");
			}
		}
		public RegistrationReceiptWithPositions Model { get; set; }
		public void SetValues(RegistrationReceiptWithPositions pModel)
		{
			this.Model = pModel;
		}
		public RegistrationReceiptWithPositions ToDataTransferObject()
		{
			return this.Model;
		}
	}
}
