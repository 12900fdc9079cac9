/*
 * Keeps seven weekday tick boxes, Monday through Sunday in that order, and hides receipts whose
 * date falls on an unticked day. The private constructor builds the list and hooks each day's
 * IsSelected change, which is passed on as a change of Weekdays. Two commands tick either Monday
 * to Wednesday or Thursday to Sunday, chosen by position in the list. ToDataTransferObject copies
 * the ticked days and the active flag into the Model. ApplyFilter collapses the owner's visible
 * receipts whose day is not ticked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.Abstract;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.WeekdayFilter
{
    /// <summary>
    /// ViewModel for the <see cref="WeekdayFilter"/>
    /// </summary>
    public class WeekdayFilterVM : AFilterVM<WeekdayFilterDTO>
    {
        #region Public API

        /// <summary>
        /// ApplyFilter reaches the receipts through Owner.Owner, so it needs an instance built with
        /// the ReceiptListFilterVM constructor.
        /// </summary>
        public ReceiptListFilterVM Owner { get; set; }

        public WeekdayFilterVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter.WeekdayFilterDTO pDto) : this()
        {
            if (pDto != null)
            {
                Model = pDto;
            }
            // SetValues is empty, so the days listed in pDto do not change the ticks. All seven
            // days start unticked and Owner stays unset.
            SetValues(pDto);
        }

        private WeekdayFilterVM() : base(new WeekdayFilterDTO())
        {
            // Sets Model to a fresh DTO, which ToDataTransferObject later fills.
            Model = new WeekdayFilterDTO();
            // The add order fixes each day's index, which the weekend and week-begin commands rely
            // on: Monday is 0 and Sunday is 6.
            AddWeekDay(DayOfWeek.Monday);
            AddWeekDay(DayOfWeek.Tuesday);
            AddWeekDay(DayOfWeek.Wednesday);
            AddWeekDay(DayOfWeek.Thursday);
            AddWeekDay(DayOfWeek.Friday);
            AddWeekDay(DayOfWeek.Saturday);
            AddWeekDay(DayOfWeek.Sunday);
        }

        public WeekdayFilterVM(ReceiptListFilterVM pOwner) : this()
        {
            Owner = pOwner;
        }

        private void AddWeekDay(DayOfWeek pWeekday)
        {
          // Weekdays has no lazy getter, so the first call creates the collection through the
          // setter.
          if (Weekdays == null)
          {
            Weekdays = new ObservableCollection<WeekdayVM>();
          }

          WeekdayVM weekday = new WeekdayVM(pWeekday);
          // Each day gets its handler only once, here, when it is created.
          weekday.PropertyChanged += WeekdayChangdHandler;

          Weekdays.Add(weekday);
        }

        /// <summary>
        /// Gets notified if the <see cref="WeekdayVM.IsSelected"/> changes and then notifies about a change of the <see cref="Weekdays"/>.
        /// </summary>
        /// <param name="pSender"></param>
        /// <param name="pE"></param>
        private void WeekdayChangdHandler(object pSender, PropertyChangedEventArgs pE)
        {
            // Only tick changes are passed on, so listeners of Weekdays hear of every tick or
            // untick.
            if (pE.PropertyName == nameof(WeekdayVM.IsSelected))
            {
                ThrowPropertyChangedEvent(nameof(Weekdays));
            }
        }

        /// <summary>
        /// Selects all entries from the fourth weekday on and deselects the others.
        /// </summary>
        public RelayCommand SelectWeekendCommand
        {
            get
            {
                if (mSelectWeekendCommand == null)
                {
                    mSelectWeekendCommand = new RelayCommand(SelectWeekendCommandExecute, SelectWeekendCommandCanExecute);
                }

                return mSelectWeekendCommand;
            }
            set
            {
                mSelectWeekendCommand = value;
                ThrowPropertyChangedEvent(nameof(SelectWeekendCommand));
            }
        }

        private void SelectWeekendCommandExecute(object pObj)
        {

            int count = 0;
            foreach (WeekdayVM weekdayVM in Weekdays)
            {
                // Indices 3 to 6 are ticked, so Thursday through Sunday end up selected and Monday
                // to Wednesday unselected. Each assignment raises its own change.
                weekdayVM.IsSelected = (count >= 3) ? true : false;
                count++;
            }
        }

        /// <summary>
        /// Both commands can run only while the filter is active.
        /// </summary>
        private bool SelectWeekendCommandCanExecute(object pObj)
        {
            return FilterActive;
        }

        public RelayCommand SelectWeekbeginCommand
        {
            get
            {
                if (mSelectWeekbeginCommand == null)
                {
                    mSelectWeekbeginCommand = new RelayCommand(SelectWeekbeginCommandExecute, SelectWeekbeginCommandCanExecute);
                }

                return mSelectWeekbeginCommand;
            }
            set
            {
                mSelectWeekbeginCommand = value;
                ThrowPropertyChangedEvent(nameof(SelectWeekbeginCommand));
            }
        }

        private void SelectWeekbeginCommandExecute(object pObj)
        {
            int count = 0;
            foreach (WeekdayVM weekdayVM in Weekdays)
            {
                // This is the exact complement of the weekend command: indices 0 to 2, Monday to
                // Wednesday, are ticked and the rest are unticked.
                weekdayVM.IsSelected = (count < 3) ? true : false;
                count++;
            }
        }

        private bool SelectWeekbeginCommandCanExecute(object pObj)
        {
            return FilterActive;
        }

        /// <summary>
        /// Collection that carries the weekdays represented as <see cref="WeekdayVM"/>.
        /// </summary>
        public ObservableCollection<WeekdayVM> Weekdays
        {
            get
            {
                // Can be null only before the constructor's first AddWeekDay call.
                return mWeekdays;
            }

            set
            {
                mWeekdays = value;
                ThrowPropertyChangedEvent(nameof(Weekdays));
            }
        }

        #region ConversionMethods
        /// <summary>
        /// Converts ths ViewModel to it's DataTransferObject-equivalent.
        /// </summary>
        /// <returns>A <see cref="WeekdayFilterDTO"/> filled with values using the current values set in the ViewModel.</returns>
        public override WeekdayFilterDTO ToDataTransferObject()
        {
            // The existing list is reused and cleared, so earlier selections do not pile up across
            // calls.
            if (Model.Weekdays == null)
            {
                Model.Weekdays = new List<DayOfWeek>();
            }
            else
            {
                Model.Weekdays.Clear();
            }

            // Days are added in collection order. After the week-begin command the list is Monday,
            // Tuesday, Wednesday.
            foreach (WeekdayVM dayOfWeek in Weekdays)
            {
                if (dayOfWeek.IsSelected)
                {
                    Model.Weekdays.Add(dayOfWeek.DayOfWeek);
                }
            }

            Model.IsActive = FilterActive;
            return Model;
        }
        /// <summary>
        /// Not needed in this viewmodel. It has to be implemented because it is abstract in the base class.
        /// </summary>
        /// <param name="pModel"></param>
        #pragma warning disable S1172
        #pragma warning disable S3246
        #pragma warning disable S4586
        public sealed override void SetValues(WeekdayFilterDTO pModel)
        {
        }
        #pragma warning restore S4586
        #pragma warning restore S3246
        #pragma warning restore S1172
        #endregion

        #endregion

        #region Private API

        /// <summary>
        /// Backing-Fields for the commands and <see cref="Weekdays"/>.
        /// </summary>
        private RelayCommand mSelectWeekendCommand;
        private RelayCommand mSelectWeekbeginCommand;
        private ObservableCollection<WeekdayVM> mWeekdays;

        public void ApplyFilter()
        {
            if (FilterActive)
            {
                // The seven days added by the constructor make this true unless Weekdays is
                // replaced with an empty collection.
                if (Weekdays.Count > 0)
                {
                    foreach (Receipt.General.AReceiptVM receipt in Owner.Owner.GetVisibleItems())
                    {
                        // A receipt stays visible only if at least one ticked day equals its
                        // DayOfWeek. With no day ticked, every visible receipt is collapsed.
                        bool dayIsSelected = false;
                        foreach (WeekdayVM filterWeekday in Weekdays)
                        {
                            // Example: with Monday to Wednesday ticked, a receipt dated on a
                            // Saturday finds no match and is collapsed, while one dated on a
                            // Tuesday stays visible.
                            if (filterWeekday.IsSelected && receipt.Model.Header.DateTime.DayOfWeek == filterWeekday.DayOfWeek)
                            {
                                dayIsSelected = true;
                            }

                        }

                        if (!dayIsSelected)
                        {
                            receipt.VMVisibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
