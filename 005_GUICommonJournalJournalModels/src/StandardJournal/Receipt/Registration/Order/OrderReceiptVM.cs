/*
 * Shows an order receipt with its positions. After the positions base is built, SetValues copies
 * the table ID and derives its visibility. The constructor then sets the caption "Bestellbon" and
 * makes the aggregated position list visible. A null DTO is replaced by an empty OrderReceipt, and
 * ToDataTransferObject does the same, so Model is never returned as null.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Order;
using Common_Journal.JournalModels.StandardJournal.Current.Core;
using System.Windows;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Order
{
    public class OrderReceiptVM : ARegistrationReceiptWithPositionsVM, IConvertableViewModel<OrderReceipt>
    {
        #region private
        private long mTableID;
        private Visibility mTableIDVisibility;
        #endregion

        public OrderReceiptVM(OrderReceipt pDTO, StandardJournalVM pOwner)
            : base(pDTO, pOwner)
        {
            this.SetValues(pDTO);
            this.SetReceiptCaption("Bestellbon", false);
            // Forces the aggregated list of the base Positions to be shown for every order
            // receipt.
            this.Positions.AggregatedListVisibility = Visibility.Visible;
        }

        public Visibility TableIDVisibility
        {
            get { return mTableIDVisibility; }
            set
            {
                mTableIDVisibility = value;
                ThrowPropertyChangedEvent("TableIDVisibility");
            }
        }


        public long TableID
        {
            get { return mTableID; }
            set
            {
                mTableID = value;
                ThrowPropertyChangedEvent("TableID");
            }
        }

        #region IConvertableViewModel Members

        public OrderReceipt Model { get; set; }
        public void SetValues(OrderReceipt pModel)
        {
            if (pModel == null) { pModel = new OrderReceipt(); }
            this.TableID = pModel.TableID;
            // Table IDs below 1 hide the table field: an ID of 0 or a negative ID gives Collapsed,
            // while an ID of 5 gives Visible.
            this.TableIDVisibility = this.TableID < 1 ? Visibility.Collapsed : Visibility.Visible;
            this.Model = pModel;
        }

        public OrderReceipt ToDataTransferObject()
        {
            if (Model == null) { this.Model = new OrderReceipt(); }
            return this.Model;
        }
        #endregion
    }
}
