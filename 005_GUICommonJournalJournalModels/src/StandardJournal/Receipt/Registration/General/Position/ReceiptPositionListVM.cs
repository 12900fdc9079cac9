namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position
{
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Windows;

    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;

    using GUI_Common_Journal.Common;
    using GUI_Common_Journal.Common.ListViewModel;
    using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract;
    using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Abstract;
    using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Abstract.Amount;
    using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Cancel;
    using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Plu.Standard;

    /// <summary>
    /// The receipt position list vm.
    /// </summary>
    public class ReceiptPositionListVM: ListVM<RegistrationReceiptPositionVM>, IConvertableViewModel<RegistrationReceiptPositionList>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiptPositionListVM" /> class.
        /// </summary>
        /// <param name="pDto">
        /// The p dto.
        /// </param>
        /// <param name="pOwner">
        /// The p owner owner class
        /// </param>
        public ReceiptPositionListVM(RegistrationReceiptPositionList pDto, ARegistrationReceiptWithPositionsVM pOwner)
        {
            // Owner is assigned before SetValues runs, so it is already set when PositionFactory
            // receives this list.
            this.Owner = pOwner;

            this.SetValues(pDto);

            // The normal list starts visible; the AggregatedListVisibility setter switches it from
            // now on.
            this.NormalListVisibility = Visibility.Visible;

            // Subscribed after SetValues, so adding the initial positions does not raise this
            // handler.
            this.Items.CollectionChanged += this.PositionsChangedHandler;
        }

        #endregion

        #region ConfigProperties

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        public ARegistrationReceiptWithPositionsVM Owner { get; set; }
        #endregion


        #region GuiProperties

        private ReceiptPositionListVM mAggregated_items;

        private Visibility mAggregated_list_visibility;

        private Visibility mNormal_list_visibility;

        private string mTotal_sum;

        private decimal mItem_count2;

        private Visibility mTotal_sum_visibility;

        #endregion



        #region PropertyAccess

        /// <summary>
        /// Gets or sets the total sum visibility.
        /// </summary>
        public Visibility TotalSumVisibility
        {
            get
            {
                return this.mTotal_sum_visibility;
            }

            set
            {
                this.mTotal_sum_visibility = value;
                this.ThrowPropertyChangedEvent("TotalSumVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the aggregated list visibility.
        /// </summary>
        public Visibility AggregatedListVisibility
        {
            get
            {
                return this.mAggregated_list_visibility;
            }

            set
            {
                // Keeps the two lists exclusive: a visible aggregated list collapses the normal
                // list, and Hidden or Collapsed shows it again.
                if (value == Visibility.Visible)
                {
                    this.NormalListVisibility = Visibility.Collapsed;
                }
                else
                {
                    this.NormalListVisibility = Visibility.Visible;
                }

                this.mAggregated_list_visibility = value;
                this.ThrowPropertyChangedEvent("AggregatedListVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the normal list visibility.
        /// </summary>
        public Visibility NormalListVisibility
        {
            get
            {
                return this.mNormal_list_visibility;
            }

            set
            {
                this.mNormal_list_visibility = value;
                this.ThrowPropertyChangedEvent("NormalListVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the total sum.
        /// </summary>
        public string TotalSum
        {
            get
            {
                return this.mTotal_sum;
            }

            set
            {
                this.mTotal_sum = value;
                this.ThrowPropertyChangedEvent("TotalSum");
            }
        }

        /// <summary>
        /// Gets or sets the item count 2.
        /// </summary>
        public decimal ItemCount
        {
            get
            {
                return this.mItem_count2;
            }

            set
            {
                this.mItem_count2 = value;
                this.ThrowPropertyChangedEvent("ItemCount");
            }
        }

        /// <summary>
        /// Gets or sets the aggregated items.
        /// </summary>
        public ReceiptPositionListVM AggregatedItems
        {
            get
            {
                // CreateAggragatedItemListFromOriginalList returns this instance, so
                // AggregatedItems.Items is the same collection as Items. Reading the property here
                // also creates it.
                if (this.mAggregated_items == null)
                {
                    this.mAggregated_items = this.CreateAggragatedItemListFromOriginalList();
                }

                return this.mAggregated_items;
            }

            set
            {
                this.mAggregated_items = value;
                this.ThrowPropertyChangedEvent("AggregatedItems");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// This method selects a entry, if it exists, by the given reference.
        /// </summary>
        /// <param name="pPositionNumberToSelect">
        /// Position number to select
        /// </param>
        public void SelectPositionByPositionNumber(long pPositionNumberToSelect)
        {
            RegistrationReceiptPositionVM posictionToSelect = this.GetPositionByNumber(pPositionNumberToSelect);

            // When no position matches, SelectedItem becomes null and the current selection is
            // cleared.
            this.SelectedItem = posictionToSelect;
        }
        
        /// <summary>
        /// Returns the first position with the given number and skips null entries. Returns null
        /// when Items is null or nothing matches.
        /// </summary>
        public RegistrationReceiptPositionVM GetPositionByNumber(long pPositionNumberToSelect)
        {
            if (this.Items != null)
            {
                foreach (RegistrationReceiptPositionVM pItem in this.Items)
                {
                    if (pItem != null && pItem.PositionNumber == pPositionNumberToSelect)
                    {
                        return pItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// This method hides the cooking messages form the view.
        /// </summary>
        public void HideCookiongMessages()
        {
            // Only PLU positions are affected. Because AggregatedItems is this list, every item is
            // visited twice.
            if (this.Items != null)
            {
                if (this.AggregatedItems != null)
                {
                    HideCookingMessagesOnList(this.AggregatedItems.Items);
                }

                if (this.Items != null)
                {
                    HideCookingMessagesOnList(this.Items);
                }
            }
        }

        /// <summary>
        /// This method hides that positions witch besides their value are canceled
        /// </summary>
        public void HideCanceledPositions()
        {
            // When Items is null nothing is hidden, and this includes the aggregated list.
            if (this.Items == null)
            {
                return;
            }

            if (this.Items != null)
            {
                HideCancelPositionsFromList(this.Items);
            }

            if (this.AggregatedItems != null)
            {
                HideCancelPositionsFromList(this.AggregatedItems.Items);
            }
        }
        #endregion

        #region ListActions

        /// <summary>
        /// Refreshes run value
        /// </summary>
        private void RefreshTotalAmount()
        {
            decimal TotalSummaryAmount = new decimal(0);

            if (!this.ReceiptCanceled() && this.Items != null)
            {
                foreach (RegistrationReceiptPositionVM item in this.Items)
                {
                    if (item is RegistrationReceiptAmountPositionVM)
                    {
                        RegistrationReceiptAmountPositionVM position = item as RegistrationReceiptAmountPositionVM;

                        ARegistrationReceiptAmountPosition dtoPosition = position.ToDataTransferObject();

                        TotalSummaryAmount += dtoPosition.Amount;
                    }
                }
            }

            this.TotalSum = TotalSummaryAmount.ToString("C");
        }

        /// <summary>
        /// this method checks the canceled state of the owner object so get rid of old it is better to use the CancelableByReceiptState Interface
        /// </summary>
        /// <returns>
        /// true if oner exists and has been canceled
        /// </returns>
        private bool ReceiptCanceled()
        {
            // Returns dto.Canceled only when a header exists. A missing owner, model or header
            // counts as not cancelled.
            if (this.Owner != null && this.Owner.Model != null)
            {
                RegistrationReceiptWithPositions dto = this.Owner.Model;

                if (dto.Header != null)
                {
                    return dto.Canceled;
                }
            }

            return false;
        }

        /// <summary>
        /// This method loops through the cooking messages and tells them to make them self invisible
        /// </summary>
        /// <param name="pItems">
        /// Referenced list with more vm's
        /// </param>
        private static void HideCookingMessagesOnList(ObservableCollection<RegistrationReceiptPositionVM> pItems)
        {
            if (pItems != null)
            {
                foreach (RegistrationReceiptPositionVM item in pItems)
                {
                    if (item is PluPositionVM)
                    {
                        PluPositionVM plu = item as PluPositionVM;

                        if (plu.CookingMessages != null)
                        {
                            plu.CookingMessages.SetInvisible();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method hides all positions form a list that are canceled
        /// </summary>
        /// <param name="pItems">
        /// Receipt position view model list witch
        /// </param>
        private static void HideCancelPositionsFromList(ObservableCollection<RegistrationReceiptPositionVM> pItems)
        {
            if (pItems != null)
            {
                foreach (RegistrationReceiptPositionVM item in pItems)
                {
                    // Hides a position when its model is marked cancelled, and also hides the
                    // cancel position itself.
                    if (item.Model.IsCanceled || item is ACancelPositionVM)
                    {
                        item.SetInvisible();
                    }
                }
            }
        }

        #endregion
        #region ListMethods
        #region AggregationListMethods

        /// <summary>
        /// This method creates the aggregated information list with all elements, that can be aggregated
        /// </summary>
        private ReceiptPositionListVM CreateAggragatedItemListFromOriginalList()
        {
            return this;
        }

        #endregion

        /// <summary>
        /// Handler refreh the total sum if position number is added or if ...
        /// not sure if and when this handler is use anymore
        /// </summary>
        /// <param name="pSender">
        /// Sender is this element
        /// </param>
        /// <param name="pE">
        /// The positions has been chanced eventually added or removed.
        /// </param>
        private void PositionsChangedHandler(object pSender, NotifyCollectionChangedEventArgs pE)
        {
        }

        #endregion
        #region ControlMethods

        /// <summary>
        /// This method converts the view model to its corresponding dataTransferObject to be saved and used for other services
        /// </summary>
        /// <returns>
        ///  Returns a list of receipt positions the receipt might be empty but not null
        /// </returns>
        public RegistrationReceiptPositionList ToDataTransferObject()
        {
            // Returns Model as it is and does not rebuild it from Items.
            return this.Model;
        }

        /// <summary>
        /// Model object that contains the information
        /// </summary>
        public RegistrationReceiptPositionList Model { get; set; }

        /// <summary>
        /// This method sets the view models elements by the given DataTransferObjects
        /// </summary>
        /// <param name="pModel">
        /// DataTransferObject witch contains the things that should be set
        /// </param>
        public void SetValues(RegistrationReceiptPositionList pModel)
        {
            // A null model becomes an empty list, so Model is never null after this call.
            if (pModel == null)
            {
                pModel = new RegistrationReceiptPositionList();
            }

            this.Model = pModel;

            // An existing Items collection is kept, so calling SetValues again appends positions
            // to the ones already there.
            if (this.Items == null)
            {
                this.Items = new ObservableCollection<RegistrationReceiptPositionVM>();
            }

            if (this.Model != null)
            {
                foreach (ARegistrationReceiptPosition receiptPosition in this.Model)
                {
                    // Null model entries are skipped, so Items.Count can be lower than
                    // Model.Count.
                    if (receiptPosition != null)
                    {
                        RegistrationReceiptPositionVM position = PositionFactory.BuildPosition(receiptPosition, this);
                        this.Items.Add(position);
                    }

                }
            }

            /* Init TotalSum only if receipt contains any position, but position can be set collapsed! */
            this.TotalSumVisibility = Visibility.Collapsed;

            // The total comes from the model, not from the view models, and is formatted as
            // currency in the current culture. For example, 12.5 gives "$12.50" under en-US. On an
            // empty list TotalSum keeps its previous value.
            if (this.Model != null && this.Model.Count > 0)
            {
                this.TotalSum = pModel.GetTotalAmount(false).ToString("C");
                this.TotalSumVisibility = Visibility.Visible;
            }
        }

        public override string ToString()
        {
            // Produces text such as "3 Positions". Items is non-null once SetValues has run.
            return this.Items.Count + " Positions";
        }

        public void ShowPositionNumbers(bool pPrintDebugInfo)
        {
            if (this.Items != null)
            {
                foreach (RegistrationReceiptPositionVM pit in this.Items)
                {
                    // true shows each position's number and false collapses it.
                    pit.PositionNumberVisibility = pPrintDebugInfo ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        #endregion
    }
}
