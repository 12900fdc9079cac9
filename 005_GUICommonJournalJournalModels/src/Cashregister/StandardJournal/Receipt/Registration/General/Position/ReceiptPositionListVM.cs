/*
 * Presents a receipt's positions as a list of position view models and keeps the display state
 * around them, such as total-sum text, visibility flags and position-number display. SetValues
 * turns each entry of a RegistrationReceiptPositionList into a view model through PositionFactory,
 * passing this list as owner, and sets the formatted total. The constructor sets Owner before
 * SetValues so that owner is in place while positions are built. HideCookingMessages and
 * HideCanceledPositions walk both Items and AggregatedItems. AggregatedItems is currently this
 * same instance.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Amount;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Cancel;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Plu.Cookmessages;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Plu.Standard;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position
{
    /// <summary>
    /// Both a bindable list of positions and a view model that converts back to the
    /// RegistrationReceiptPositionList it was built from.
    /// </summary>
    public class ReceiptPositionListVM : ListVM<RegistrationReceiptPositionVM>, IConvertableViewModel<RegistrationReceiptPositionList>
    {
        private ReceiptPositionListVM mAggregated_items;
        private Visibility mAggregated_list_visibility;
        private Visibility mNormal_list_visibility;
        private string mTotal_sum;
        private decimal mItem_count2;
        private Visibility mTotal_sum_visibility;
        public ARegistrationReceiptWithPositionsVM Owner { get; set; }
        public Visibility TotalSumVisibility
        {
            get { return mTotal_sum_visibility; }
            set
            {
                mTotal_sum_visibility = value;
                ThrowPropertyChangedEvent("TotalSumVisibility");
            }
        }
        /// <summary>
        /// The aggregated and normal lists are kept mutually exclusive: Visible here collapses the
        /// normal list, and Hidden or Collapsed makes the normal list visible. NormalListVisibility
        /// is updated and notified before this property's own value changes.
        /// </summary>
        public Visibility AggregatedListVisibility
        {
            get { return mAggregated_list_visibility; }
            set
            {
                if (value == Visibility.Visible)
                {
                    this.NormalListVisibility = Visibility.Collapsed;
                }
                else
                {
                    this.NormalListVisibility = Visibility.Visible;
                }
                mAggregated_list_visibility = value;
                ThrowPropertyChangedEvent("AggregatedListVisibility");
            }
        }
        public Visibility NormalListVisibility
        {
            get { return mNormal_list_visibility; }
            set
            {
                mNormal_list_visibility = value;
                ThrowPropertyChangedEvent("NormalListVisibility");
            }
        }
        public string TotalSum
        {
            get { return mTotal_sum; }
            set
            {
                mTotal_sum = value;
                ThrowPropertyChangedEvent("TotalSum");
            }
        }
        public decimal ItemCount
        {
            get { return mItem_count2; }
            set
            {
                mItem_count2 = value;
                ThrowPropertyChangedEvent("ItemCount");
            }
        }
        /// <summary>
        /// Built lazily on first read. Assigning null makes the next read rebuild it.
        /// </summary>
        public ReceiptPositionListVM AggregatedItems
        {
            get
            {
                if (mAggregated_items == null)
                {
                    mAggregated_items = CreateAggragatedItemListFromOriginalList();
                }
                return mAggregated_items;
            }
            set
            {
                mAggregated_items = value;
                ThrowPropertyChangedEvent("AggregatedItems");
            }
        }
        
        /// <summary>
        /// SetValues fills Items before ShowPositionNumbers runs, so the freshly built positions
        /// start with their numbers collapsed. The change handler is attached only afterwards, so
        /// the initial adds do not reach it.
        /// </summary>
        public ReceiptPositionListVM(RegistrationReceiptPositionList pDto, ARegistrationReceiptWithPositionsVM pOwner)
        {
            Owner = pOwner;
            SetValues(pDto);
            NormalListVisibility = Visibility.Visible;            
            ShowPositionNumbers(false);
            Items.CollectionChanged += PositionsChangedHandler;
        }
        /// <summary>
        /// If no position matches, SelectedItem is set to null.
        /// </summary>
        public void SelectPositionByPositionNumber(Int64 pPositionNumberToSelect)
        {
            RegistrationReceiptPositionVM position = GetPositionByNumber(pPositionNumberToSelect);
            this.SelectedItem = position;
        }
        /// <summary>
        /// Linear scan that returns the first position with the number and skips null entries. It
        /// returns null when nothing matches or Items is null.
        /// </summary>
        public RegistrationReceiptPositionVM GetPositionByNumber(Int64 pPositionNumberToSelect)
        {
            RegistrationReceiptPositionVM retval;
            retval = null;

            if (Items != null)
            {
                foreach (RegistrationReceiptPositionVM position in Items)
                {
                    if (position != null)
                    {
                        if (position.PositionNumber == pPositionNumberToSelect)
                        {
                            retval = position;
                            break;
                        }
                    }
                }
            }
            return retval;
        }
        public void HideCookingMessages()
        {
            if (Items != null)
            {
                if (AggregatedItems != null)
                {
                    HideCookingMessagesOnList(AggregatedItems.Items);
                }

                if (Items != null)
                {
                    HideCookingMessagesOnList(Items);
                }
            }
        }
        /// <summary>
        /// Hides a position if its model is flagged as canceled or if it is a cancel position
        /// itself. This covers both the canceled line and the line that cancels it.
        /// </summary>
        public void HideCanceledPositions()
        {
            if (Items == null)
            {
                return;
            }
            if (Items != null)
            {
                HideCancelPositionsFromList(Items);
            }

            if (AggregatedItems != null)
            {
                HideCancelPositionsFromList(AggregatedItems.Items);
            }

        }
        private void RefreshTotalAmount()
        {
            decimal amount;
            amount = 0;
            if (!ReceiptCanceled())
            {
                if (Items != null)
                {
                    foreach (RegistrationReceiptPositionVM position in Items)
                    {
                        if (position is RegistrationReceiptAmountPositionVM)
                        {
                            ARegistrationReceiptAmountPosition realPosition = (position as RegistrationReceiptAmountPositionVM).ToDataTransferObject();
                            amount = amount + realPosition.Amount;
                        }
                    }
                }
            }
            this.TotalSum = amount.ToString("C");
        }
        private Boolean ReceiptCanceled()
        {
            if ((Owner != null) && (Owner.Model != null) && (Owner.Model.Header != null) && (Owner.Model.Canceled == true))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Only PLU positions carry cooking messages. Other position types and PLU positions
        /// without messages are left as they are.
        /// </summary>
        private static void HideCookingMessagesOnList(IList<RegistrationReceiptPositionVM> pItems)
        {
            if (pItems != null)
            {
                foreach (RegistrationReceiptPositionVM position in pItems)
                {
                    if (position is PluPositionVM)
                    {
                        PluPositionVM pluPos = position as PluPositionVM;
                        if (pluPos.CookingMessages != null)
                        {
                            pluPos.CookingMessages.SetInvisible();
                        }
                    }
                }
            }
        }
        private static void HideCancelPositionsFromList(IList<RegistrationReceiptPositionVM> pItems)
        {
            if (pItems != null)
            {
                foreach (RegistrationReceiptPositionVM position in pItems)
                {
                    if ((position.Model.IsCanceled == true) || (position is ACancelPositionVM))
                    {
                        position.SetInvisible();
                    }
                }
            }
        }
        /// <summary>
        /// Returns this list itself, so AggregatedItems shares the same Items as the normal list.
        /// </summary>
        private ReceiptPositionListVM CreateAggragatedItemListFromOriginalList()
        {
            return this;
        }

        private void PositionsChangedHandler(Object pSender, NotifyCollectionChangedEventArgs pE)
        {
        }
        /// <summary>
        /// Returns the stored Model instance, not a list rebuilt from the current Items.
        /// </summary>
        public RegistrationReceiptPositionList ToDataTransferObject()
        {
            return Model;
        }
        public RegistrationReceiptPositionList Model { get; set; }
        /// <summary>
        /// A null model becomes an empty list. Items is created only when it is null, so a second
        /// call appends the new positions after the existing ones. Null entries in the model are
        /// skipped.
        /// </summary>
        public void SetValues(RegistrationReceiptPositionList pModel)
        {
            if (pModel == null)
            {
                pModel = new RegistrationReceiptPositionList();
            }
            Model = pModel;
            if (Items == null)
            {
                Items = new System.Collections.ObjectModel.ObservableCollection<RegistrationReceiptPositionVM>();
            }

            if (Model != null)
            {
                foreach (ARegistrationReceiptPosition position in Model)
                {
                    if (position != null)
                    {
                        RegistrationReceiptPositionVM positionVM = PositionFactory.BuildPosition(position, this);
                        Items.Add(positionVM);
                    }
                }
            }

            // The sum is hidden by default and shown only for a non-empty model. With an empty
            // model, TotalSum keeps whatever text it had before. The "C" format uses the current
            // culture's currency.
            this.TotalSumVisibility = Visibility.Collapsed;
            if ((Model != null) && (Model.Count > 0))
            {
                this.TotalSum = pModel.GetTotalAmount(false).ToString("C");
                this.TotalSumVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// For example, a list with three positions gives "3 Positions".
        /// </summary>
        public override string ToString()
        {
            return this.Items.Count.ToString() + " Positions";
        }
        /// <summary>
        /// Applies only to positions present at the time of the call. Positions added later keep
        /// their own setting.
        /// </summary>
        public void ShowPositionNumbers(Boolean pPrintDebugInfo)
        {
            if (Items != null)
            {
                foreach (RegistrationReceiptPositionVM position in Items)
                {
                    position.PositionNumberVisibility = pPrintDebugInfo ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }
    }
}
