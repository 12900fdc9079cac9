/*
 * Adds a list of receipt positions to the cancelable registration receipt view model, built lazily
 * from the positions held in the model. The constructor lets the base chain run first, then stores
 * the model in this class's own Model property, which the Positions getter reads on first access.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract
{
	public abstract class ARegistrationReceiptWithPositionsVM : ACancelableRegistrationReceiptVM, IConvertableViewModel<RegistrationReceiptWithPositions>
	{
		#region Declarations
		private ReceiptPositionListVM mPositions;
		#endregion Declarations

		#region Constructors
		protected ARegistrationReceiptWithPositionsVM(RegistrationReceiptWithPositions pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
		{
			SetValues(pDTO);
		}
		#endregion Constructors

		#region Properties
		public ReceiptPositionListVM Positions
		{
			get
			{
				// The list is created on first read with the aggregated list shown, and subclasses
				// may switch that off afterwards. Creating it here raises no change notification;
				// only the setter does.
				if ( mPositions == null )
					mPositions = new ReceiptPositionListVM(Model.Positions, this) { AggregatedListVisibility = Visibility.Visible };

				return mPositions;
			}
			set
			{
				mPositions = value;
				ThrowPropertyChangedEvent(nameof(Positions));
			}
		}
		#endregion Properties

		#region Method
		public RegistrationReceiptWithPositions Model { get; set; }
		public void SetValues(RegistrationReceiptWithPositions pModel)
		{
			Model = pModel;
		}
		public RegistrationReceiptWithPositions ToDataTransferObject()
		{
			return Model;
		}
		#endregion Methods
	}
}
