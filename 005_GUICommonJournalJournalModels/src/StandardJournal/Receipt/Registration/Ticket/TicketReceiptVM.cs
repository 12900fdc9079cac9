/*
 * Presents a TicketReceipt in the journal. After the base class is built from the receipt and its
 * owner, SetValues stores the receipt, copies its table ID and decides whether that ID is shown.
 * The caption is then set and the aggregated position list is hidden. Property setters raise
 * change notifications by name, so bound views refresh.
 */
using System.Linq;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Ticket;
using GUI_Common_Journal.Common;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Ticket
{
    /// <summary> 
    /// GUI model for TicketReceiptVM
    /// </summary>
    public class TicketReceiptVM : ARegistrationReceiptWithPositionsVM, IConvertableViewModel<TicketReceipt>
    {
        #region member

        private long mTableID;
        private Visibility mTableIDVisibility;
        #endregion

        #region constructor

        /// <summary>
        /// constructor with needed pamameter
        /// </summary>
        /// <param name="pOwner"></param>
        public TicketReceiptVM(TicketReceipt pDTO, StandardJournalVM pOwner)
            : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            SetReceiptCaption("Ticket");

            // This is set after SetValues and the caption, so it overrides whatever
            // aggregated-list visibility the positions list had before. The aggregated view of
            // positions is therefore not shown for tickets.
            this.Positions.AggregatedListVisibility = Visibility.Collapsed;
        }

        #endregion

        #region properties
        public Visibility TableIDVisibility
        {
            get
            {
                return mTableIDVisibility;
            }
            set
            {
                mTableIDVisibility = value;
                ThrowPropertyChangedEvent("TableIDVisibility");
            }
        }

        public long TableID
        {
            get
            {
                return mTableID;
            }
            set
            {
                mTableID = value;
                ThrowPropertyChangedEvent("TableID");
            }
        }

        public TicketReceipt Model { get; set; }

        /// <summary>
        /// fill values from model
        /// </summary>
        /// <param name="Model"></param>
        public void SetValues(TicketReceipt pModel)
        {
            // A null receipt becomes an empty TicketReceipt, so the TableID read below cannot
            // fail.
            if (pModel == null)
            {
                pModel = new TicketReceipt();
            }
            Model = pModel;


            this.TableID = pModel.TableID;
            this.TableIDVisibility = Visibility.Collapsed;
            // The table ID is shown only when it is positive: TableID 7 gives Visible, while 0 or
            // a negative value stays Collapsed. Changing TableID later through its setter does not
            // recompute this.
            if (this.TableID > 0)
            {
                this.TableIDVisibility = Visibility.Visible;
            }


        }

        public TicketReceipt ToDataTransferObject()
        {
            return this.Model;
        }


        #endregion
    }
}
