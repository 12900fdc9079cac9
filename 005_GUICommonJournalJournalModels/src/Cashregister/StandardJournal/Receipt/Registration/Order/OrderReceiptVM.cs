using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Order;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Order
{
    /// <summary>
    /// Order view with positions and an optional table number; unlike a ticket, its positions are
    /// shown aggregated.
    /// </summary>
    public class OrderReceiptVM : ARegistrationReceiptWithPositionsVM, IConvertableViewModel<OrderReceipt>
    {

        #region Declarations
        private long mTableID;
        private Visibility mTableIDVisibility;
        #endregion

        #region Constructors
        public OrderReceiptVM(OrderReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            SetReceiptCaption("Bestellbon");
            // Orders has to be combined to show lost of positions
            Positions.AggregatedListVisibility = Visibility.Visible;
        }

        #endregion

        #region Properties

        public Visibility TableIDVisibility
        {
            get { return mTableIDVisibility; }
            set { mTableIDVisibility = value; ThrowPropertyChangedEvent("TableIDVisibility"); }
        }
        public long TableID
        {
            get { return mTableID; }
            set { mTableID = value; ThrowPropertyChangedEvent("TableID"); }
        }
        public OrderReceipt Model { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Shortcut for initializing the ViewModel with given receipt model.
        /// </summary>
        /// <param name="pModel">The data transfer object / model as creation base for the OrderReceiptVM.</param>
        public void SetValues(OrderReceipt pModel)
        {
            // A null model is replaced by an empty OrderReceipt, so TableID can always be read.
            if (pModel == null)
                pModel = new OrderReceipt();

            TableID = pModel.TableID;
            // Same rule as on tickets: only positive table numbers are shown, for example 0 is
            // hidden and 5 is shown.
            TableIDVisibility = TableID < 1 ? Visibility.Collapsed : Visibility.Visible;
            Model = pModel;
        }
        /// <summary>
        /// (Interface-)Method to again return the OrderReceipt model of this OrderReceiptVM, creating a new instance if none is set.
        /// </summary>
        /// <returns>An instance of the OrderReceipt class</returns>
        public OrderReceipt ToDataTransferObject()
        {
            if (Model == null)
                Model = new OrderReceipt();
            return Model;
        }
        #endregion
    }
}
