/*
 * Shows a ticket receipt with positions and an optional table number. The constructor fills the
 * model and table fields in SetValues and sets the caption, then turns off the aggregated list
 * that the Positions getter switched on when it created the list.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Ticket;
using System.Windows;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Ticket
{
    public class TicketReceiptVM : ARegistrationReceiptWithPositionsVM, IConvertableViewModel<TicketReceipt>
    {
        #region Declarations
        private long mTableID;
        private Visibility mTableIDVisibility;
        #endregion

        #region Constructors
        public TicketReceiptVM(TicketReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            SetReceiptCaption("Ticket");

            // Paid Ticket has to be seen seperately to rest of the positions, so Aggregation is off.
            Positions.AggregatedListVisibility = Visibility.Collapsed;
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
        public TicketReceipt Model { get; set; }
        #endregion

        #region Methods
        public void SetValues(TicketReceipt pModel)
        {
            // A null model is replaced by an empty TicketReceipt, so Model and
            // ToDataTransferObject do not yield null after this call.
            if (pModel == null)
                pModel = new TicketReceipt();

            Model = pModel;
            TableID = pModel.TableID;
            TableIDVisibility = Visibility.Collapsed;
            // The table number is shown only when it is positive: TableID 12 gives Visible, while
            // 0 or a negative value leaves it Collapsed.
            if (TableID > 0)
                TableIDVisibility = Visibility.Visible;
        }
        public TicketReceipt ToDataTransferObject()
        {
            return Model;
        }
        #endregion

    }
}
