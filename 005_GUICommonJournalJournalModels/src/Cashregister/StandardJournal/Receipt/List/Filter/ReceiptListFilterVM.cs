using System.Windows;
using System.Windows.Controls;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.ByHourFilter;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.Clerk;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.DateFilter;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.ReceiptNumber;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.ReceiptType;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.WeekdayFilter;


namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter
{
    /// <summary>
    /// View model for the <see cref="ReceiptListFilter"/>.
    /// </summary>
    public class ReceiptListFilterVM : AConvertableViewModel<JournalFilterSettingsDTO>
    {
        #region Constructors

        /// <summary>
        /// Filters are not built here. Each one is created the first time its property is read. The
        /// ReceiptType and ReceiptNumber filters read Owner.Items when they are created, so Owner
        /// must hold the receipt list before any filter property is first read.
        /// </summary>
        public ReceiptListFilterVM(ReceiptListVM pList) : base(new JournalFilterSettingsDTO())
        {
            Owner = pList;
        }

        #endregion

        #region Public API

        /// <summary>
        /// Filters reach the receipt list through this property as Owner.Owner. If it is replaced,
        /// filters that already exist keep working against this view model, and whatever list it
        /// now points to.
        /// </summary>
        public ReceiptListVM Owner { get; set; }

        /// <summary>
        /// Backingfield for <see cref="ByHourFilter"/>.
        /// </summary>
        private ByHourFilter.ByHourFilterVM mByHourFilter;

        /// <summary>
        /// Filter to show only receipts with a specific time of day (hour).
        /// </summary>
        public ByHourFilter.ByHourFilterVM ByHourFilter
        {
            get
            {
                if (mByHourFilter == null)
                {
                    // Created on first read, so this getter never returns null. Assigning null
                    // only means a new filter is created on the next read.
                    mByHourFilter = new ByHourFilterVM(this);
                }
                return mByHourFilter;
            }
            set
            {
                mByHourFilter = value;
                ThrowPropertyChangedEvent(nameof(ByHourFilter));
            }
        }

        /// <summary>
        /// Backingfield for <see cref="WeekdayFilterVM"/>.
        /// </summary>
        private WeekdayFilterVM mWeekdayFilter;

        /// <summary>
        /// Gets or sets the filter for weekdays.
        /// </summary>
        /// <value>
        /// The filter for weekdays.
        /// </value>
        public WeekdayFilterVM WeekdayFilter
        {
            get
            {
                if (mWeekdayFilter == null)
                {
                    mWeekdayFilter = new WeekdayFilterVM(this);
                }
                return mWeekdayFilter;
            }
            set
            {
                mWeekdayFilter = value;
                ThrowPropertyChangedEvent(nameof(WeekdayFilter));
            }
        }

        /// <summary>
        /// Backingfield for <see cref="ClerkFilter"/>.
        /// </summary>
        private ClerkFilterVM mClerkFilter;

        /// <summary>
        /// Filter for receipts from a specific clerk.
        /// </summary>
        public ClerkFilterVM ClerkFilter
        {
            get
            {
                if (mClerkFilter == null)
                {
                    mClerkFilter = new ClerkFilterVM(this);
                }
                return mClerkFilter;
            }
            set
            {
                mClerkFilter = value;
                ThrowPropertyChangedEvent(nameof(ClerkFilter));
            }
        }

        private DateFilterVM mDateFilter;

        /// <summary>
        /// Filter for receipts in a beginning and end date.
        /// </summary>
        public DateFilterVM DateFilter
        {
            get
            {
                if (mDateFilter == null)
                {
                    mDateFilter = new DateFilterVM(this);
                }
                return mDateFilter;
            }
            set
            {
                mDateFilter = value;
                ThrowPropertyChangedEvent(nameof(DateFilter));
            }
        }
        /// <summary>
        /// Comand to apply the current filter.
        /// </summary>
        private RelayCommand mApplyCommand;

        /// <summary>
        /// Visibility of the apply command.
        /// </summary>
        private Visibility mApplyCommandVisibility;

        /// <summary>
        /// Backingfield for <see cref="ReceiptTypeFilter"/>. Filter to show only receipts from a specific type (ArticleSale, StarCouponSale, ...).
        /// </summary>
        private ReceiptTypeFilterVM mReceiptTypeFilter;

        /// <summary>
        /// Gets or sets the filter to show only receipts from a specific type (ArticleSale, StarCouponSale, ...).
        /// </summary>
        /// <value>
        /// The type filter.
        /// </value>
        public ReceiptTypeFilterVM ReceiptTypeFilter
        {
            get
            {
                if (mReceiptTypeFilter == null)
                {
                    mReceiptTypeFilter = new ReceiptTypeFilterVM(this);
                }
                return mReceiptTypeFilter;
            }
            set
            {
                mReceiptTypeFilter = value;
                ThrowPropertyChangedEvent(nameof(ReceiptTypeFilter));
            }
        }


        /// <summary>
        /// Backingfield for <see cref="ReceiptNumberFilter"/>.
        /// </summary>
        private ReceiptNumberFilterVM mReceiptNumberFilter;

        /// <summary>
        /// Gets or sets the filter for showing only receipts in a specific receiptnumber-range.
        /// </summary>
        /// <value>
        /// Filter for a receiptnumber-range.
        /// </value>
        public ReceiptNumberFilterVM ReceiptNumberFilter
        {
            get
            {
                if (mReceiptNumberFilter == null)
                {
                    // Unlike the other getters, this one goes through the property setter. The
                    // first read therefore also raises PropertyChanged for ReceiptNumberFilter.
                    ReceiptNumberFilter = new ReceiptNumberFilterVM(this);
                }
                return mReceiptNumberFilter;
            }
            set
            {
                mReceiptNumberFilter = value;
                ThrowPropertyChangedEvent(nameof(ReceiptNumberFilter));
            }
        }


        /// <summary>
        /// Reading each property creates any filter not built yet, so every branch below runs. Each
        /// sub-filter writes into its own Model and returns it. This Model therefore holds
        /// references to those objects, not copies.
        /// </summary>
        public override JournalFilterSettingsDTO ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new JournalFilterSettingsDTO();
            }

            if (ReceiptTypeFilter != null)
            {
                Model.ReceiptTypeFilter = ReceiptTypeFilter.ToDataTransferObject();
            }

            if (ClerkFilter != null)
            {
                Model.ClerkFilter = ClerkFilter.ToDataTransferObject();
            }

            if (DateFilter != null)
            {
                Model.DateFilter = DateFilter.ToDataTransferObject();
            }

            if (ReceiptNumberFilter != null)
            {
                Model.ReceiptNumberFilter = ReceiptNumberFilter.ToDataTransferObject();
            }

            if (WeekdayFilter != null)
            {
                Model.WeekdayFilter = WeekdayFilter.ToDataTransferObject();
            }

            if (ByHourFilter != null)
            {
                Model.ByHourFilter = ByHourFilter.ToDataTransferObject();
            }

            return Model;
        }

        /// <summary>
        /// Have to ignore some Sonarlint-messages here because we do not need this method. It has to be implemented because it is abstract in the base class.
        /// </summary>
        /// <param name="pModel"></param>
        #pragma warning disable S1172
        #pragma warning disable S3246
        #pragma warning disable S4586
        public sealed override void SetValues(JournalFilterSettingsDTO pModel)
        {

        }
        #pragma warning restore S4586
        #pragma warning restore S3246
        #pragma warning restore S1172

        /// <summary>
        /// Created on first read. Bindings made before a later assignment keep the old command
        /// until the PropertyChanged event is handled.
        /// </summary>
        public RelayCommand ApplyCommand
        {
            get
            {
                if (mApplyCommand == null)
                {
                    mApplyCommand = new RelayCommand(ApplyCommandExecute, ApplyCommandCanExecute);
                }
                return mApplyCommand;
            }
            set
            {
                mApplyCommand = value;
                ThrowPropertyChangedEvent(nameof(ApplyCommand));
            }
        }

        /// <summary>
        /// Applies all filters.
        /// </summary>
        /// <param name="pObj"></param>
        private void ApplyCommandExecute(object pObj)
        {
            ApplyFilter();
        }

        /// <summary>
        /// Always true, so this command never disables the apply control.
        /// </summary>
        private static bool ApplyCommandCanExecute(object pObj)
        {
            return true;
        }

        /// <summary>
        /// Sets the visibility for all filter-viewmodels.
        /// </summary>
        /// <param name="pVisibility"></param>
        public void SetAllFilterVisibility(Visibility pVisibility)
        {
            // Reading these properties builds every filter not yet created, including the scan of
            // the receipt list done by the ReceiptType and ReceiptNumber filters.
            if (ReceiptTypeFilter != null)
            {
                ReceiptTypeFilter.VMVisibility = pVisibility;
            }
            if (ReceiptNumberFilter != null)
            {
                ReceiptNumberFilter.VMVisibility = pVisibility;
            }
            if (ClerkFilter != null)
            {
                ClerkFilter.VMVisibility = pVisibility;
            }
            if (WeekdayFilter != null)
            {
                WeekdayFilter.VMVisibility = pVisibility;
            }
            if (DateFilter != null)
            {
                DateFilter.VMVisibility = pVisibility;
            }
            if (ByHourFilter != null)
            {
                ByHourFilter.VMVisibility = pVisibility;
            }
        }

        #endregion

        #region Private API

        /// <summary>
        /// Orientation of the filter-browser.
        /// </summary>
        private Orientation mOrientation;

        /// <summary>
        /// Excercises the filter function on any filter.
        /// </summary>
        public void ApplyFilter()
        {
            // Each run starts from all receipts visible. Each filter only sets receipts to
            // Collapsed and only looks at receipts that are still visible, so the order here does
            // not change the result. A receipt stays visible only if all six filters pass it.
            Owner.SetAllVisible();
            ReceiptTypeFilter.ApplyFilter();
            ReceiptNumberFilter.ApplyFilter();
            ByHourFilter.ApplyFilter();
            WeekdayFilter.ApplyFilter();
            ClerkFilter.ApplyFilter();
            DateFilter.ApplyFilter();
        }
        #endregion
    }
}
