using System;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.WeekdayFilter
{
    /// <summary>
    /// ViewModel that carries a weekday and wheter it is selected or not.
    /// </summary>
    public class WeekdayVM : ABaseVM
    {
        #region Public API
        /// <summary>
        /// A day starts unselected. This is the opposite of receipt type elements, which start
        /// selected.
        /// </summary>
        public WeekdayVM(DayOfWeek pWeekday)
        {
            DayOfWeek = pWeekday;
            IsSelected = false;
        }

        /// <summary>
        /// Backingfield for <see cref="DayOfWeek"/>.
        /// </summary>
        private DayOfWeek mDayOfWeek;

        /// <summary>
        /// Gets or sets the day of week.
        /// </summary>
        /// <value>
        /// The day of week.
        /// </value>
        public DayOfWeek DayOfWeek
        {
            get
            {
                return mDayOfWeek;
            }
            set
            {
                mDayOfWeek = value;
                ThrowPropertyChangedEvent(nameof(DayOfWeek));
            }
        }

        /// <summary>
        /// Backingfield for <see cref="IsSelected"/>
        /// </summary>
        private bool mIsSelected;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="WeekdayVM"/> is selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            set
            {
                // PropertyChanged is raised on every set, even when the value does not change.
                // WeekdayFilterVM forwards each of these events as a change of Weekdays.
                mIsSelected = value;
                ThrowPropertyChangedEvent(nameof(IsSelected));
            }
        }
        #endregion
    }
}
