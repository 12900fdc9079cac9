/*
 * Provides the date filter for the receipt list. Min and Max hold the earliest and latest receipt
 * dates, and Start and End hold the range the user has chosen. The starting selection covers at
 * most the twelve months up to Max. The last-year, last-month and last-week commands move Start
 * back from Max, never earlier than Min, and are enabled only while FilterActive is true.
 * Switching FilterActive also shows or collapses the details area. ApplyFilter collapses currently
 * visible receipts whose day falls outside Start to End and never makes any receipt visible again.
 */
using System;
using System.Linq;
using System.Windows;
using Common_Journal.General;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.Abstract;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.DateFilter
{
    public class DateFilterVM : AFilterVM<TimeRange>
    {
        #region constructors

        /// <summary>
        /// The available range is read from the receipts of the owner's list at construction time.
        /// Receipts added later do not change Min or Max unless SetAvailableTimeRange is called
        /// again.
        /// </summary>
        public DateFilterVM(ReceiptListFilterVM pList) : this()
        {
            Owner = pList;

            if(pList == null)
                return;

            var min = GetMinDate(pList.Owner);
            var max = GetMaxDate(pList.Owner);
            SetAvailableTimeRange(min, max);
            PropertyChanged += AnyPropertyChangedHandler;
            DetailsVisibility = Visibility.Collapsed;
        }

        private void AnyPropertyChangedHandler(object pSender, System.ComponentModel.PropertyChangedEventArgs pE)
        {
            if(pE.PropertyName == "FilterActive")
            {
                DetailsVisibility = (FilterActive) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public DateFilterVM(DateTime pMin, DateTime pMax) : this()
        {
            SetAvailableTimeRange(pMin, pMax);
            PropertyChanged += AnyPropertyChangedHandler;
            DetailsVisibility = Visibility.Collapsed;
        }

        public DateFilterVM() : base(new TimeRange())
        {
            PropertyChanged += AnyPropertyChangedHandler;
            DetailsVisibility = Visibility.Collapsed;

        }

        /// <summary>
        /// Sets the selection to at most the last twelve months, clipped to Min. For example, with
        /// Min 2021-03-10 and Max 2023-06-15, Start becomes 2022-06-15 and End becomes 2023-06-15.
        /// With Min 2023-01-01, Start becomes 2023-01-01. If Max is DateTime.MinValue, Min and Max
        /// are stored but Start and End keep their previous values.
        /// </summary>
        public void SetAvailableTimeRange(DateTime pMin, DateTime pMax)
        {
            try
            {
                Min = pMin;
                Max = pMax;

                if (Max == DateTime.MinValue)
                    return;

                var minimal_start = Max.AddMonths(-12);
                Start = (Min > minimal_start) ? Min : minimal_start;
                End = Max;
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Returns the earliest receipt date that is not default(DateTime), so receipts without a
        /// date are ignored. If the list is empty or every date is the default, it returns the
        /// current time.
        /// </summary>
        private static DateTime GetMinDate(ReceiptListVM pList)
        {
            var start = (from pA in pList.Items orderby pA.Model.Header.DateTime select pA).ToList();

            foreach(var rec in start)
            {
                if (rec.Model.Header.DateTime != default(DateTime))
                    return rec.Model.Header.DateTime;
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Takes the last item after an ascending sort. Unlike GetMinDate, it does not skip default
        /// dates, so it can return DateTime.MinValue when every receipt is undated. That case makes
        /// SetAvailableTimeRange leave Start and End alone.
        /// </summary>
        private static DateTime GetMaxDate(ReceiptListVM pJournal)
        {
            var end = (from pA in pJournal.Items orderby pA.Model.Header.DateTime select pA).ToList();
            if(end.Count < 1)
                return DateTime.Now;
            return end[end.Count - 1].Model.Header.DateTime;
        }
        #endregion
        #region properties

        public ReceiptListFilterVM Owner { get; set; }

        private RelayCommand mSelectLastYearCommand;

        public RelayCommand SelectLastYearCommand
        {
            get
            {
                if (mSelectLastYearCommand == null)
                {
                    mSelectLastYearCommand = new RelayCommand(SelectLastYearCommandExecute, SelectLastYearCommandCanExecute);
                }
                return mSelectLastYearCommand;
            }
            set
            {
                mSelectLastYearCommand = value;
                ThrowPropertyChangedEvent("SelectLastYearCommand");
            }
        }

        private void SelectLastYearCommandExecute(object pObj)
        {
            var new_start = Max.AddYears(-1);
            SelectLastTimeRange(new_start);
        }

        /// <summary>
        /// Clamps the new start to Min and resets End to Max. For example, with Max 2023-06-15, the
        /// last-week command sets Start to 2023-06-08, or to Min if Min is later.
        /// </summary>
        private void SelectLastTimeRange(DateTime pStartdateTarget)
        {
            Start = (pStartdateTarget < Min) ? Min : pStartdateTarget;
            End = Max;
        }

        private bool SelectLastYearCommandCanExecute(object pObj)
        {
            return FilterActive;
        }

        private RelayCommand mSelectLastMonthCommand;

        public RelayCommand SelectLastMonthCommand
        {
            get
            {
                if (mSelectLastMonthCommand == null)
                {
                    mSelectLastMonthCommand = new RelayCommand(SelectLastMonthCommandExecute, SelectLastMonthCommandCanExecute);
                }
                return mSelectLastMonthCommand;
            }
            set
            {
                mSelectLastMonthCommand = value;
                ThrowPropertyChangedEvent("SelectLastMonthCommand");
            }
        }

        private void SelectLastMonthCommandExecute(object pObj)
        {
            SelectLastTimeRange(Max.AddMonths(- 1));
        }

        private bool SelectLastMonthCommandCanExecute(object pObj)
        {
            return FilterActive;
        }

        private RelayCommand mSelectLastWeek;

        public RelayCommand SelectLastWeekCommand
        {
            get
            {
                if (mSelectLastWeek == null)
                {
                    mSelectLastWeek = new RelayCommand(SelectLastWeekCommandExecute, SelectLastWeekCommandCanExecute);
                }
                return mSelectLastWeek;
            }
            set
            {
                mSelectLastWeek = value;
                ThrowPropertyChangedEvent("SelectLastWeekCommand");
            }
        }

        private void SelectLastWeekCommandExecute(object pObj)
        {
            SelectLastTimeRange(Max.AddDays(- 7));
        }

        private bool SelectLastWeekCommandCanExecute(object pObj)
        {
            return FilterActive;
        }

        private DateTime mMin;

        public DateTime Min
        {
            get { return mMin; } 
            set { mMin = value; 
                ThrowPropertyChangedEvent("Min");
            }
        }

        private DateTime mMax;

        public DateTime Max
        {
            get { return mMax; } 
            set { mMax = value; 
                ThrowPropertyChangedEvent("Max");
            }
        }

        private DateTime mStart;

        public DateTime Start
        {
            get { return mStart; } 
            set { mStart = value; 
                ThrowPropertyChangedEvent("Start");
            }
        }

        private DateTime mEnd;

        public DateTime End
        {
            get { return mEnd; } 
            set { mEnd = value; 
                ThrowPropertyChangedEvent("End");
            }
        }

        private Visibility mDetailsVisibility;

        public Visibility DetailsVisibility
        {
            get { return mDetailsVisibility; } 
            set { mDetailsVisibility = value;
                ThrowPropertyChangedEvent("DetailsVisibility");
            }
        }

        #endregion

        #region methods

        public override void SetValues(TimeRange pModel)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes the current Start and End into the TimeRange passed to the base constructor and
        /// returns that same instance.
        /// </summary>
        public override TimeRange ToDataTransferObject()
        {
            Model.Start = Start;
            Model.End = End;
            return Model;
        }

        /// <summary>
        /// Same as ToDataTransferObject, but first replaces a null Model with a new TimeRange.
        /// </summary>
        public TimeRange ToDataTransferObject2()
        {
            if (Model == null)
            {
                Model = new TimeRange();
            }
            Model.Start = Start;
            Model.End = End;
            return Model;
        }

        /// <summary>
        /// Compares only the date parts, so the time of day in Start or End has no effect. Only
        /// items that are already visible are checked, and they are only ever collapsed. Any
        /// re-showing has to happen before this is called.
        /// </summary>
        public void ApplyFilter()
        {
            if (!FilterActive)
                return;
            foreach (var aReceiptVM in Owner.Owner.GetVisibleItems())
            {
                DateTime receiptDate = aReceiptVM.Model.Header.DateTime;
                receiptDate = receiptDate.Date;
                
                // Receipts dated before the Start day or after the End day are hidden; receipts
                // of the Start and End days stay visible.
                if (receiptDate < Start.Date || receiptDate > End.Date)
                {
                    aReceiptVM.VMVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Selects a whole calendar month. For example, (2024, 2) gives 2024-02-01 to 2024-02-29. A
        /// month outside 1 to 12 makes the DateTime constructor throw.
        /// </summary>
        public void SelectCompleteMonth(int pYear, int pMonth)
        {
            Start = new DateTime(pYear, pMonth, 1);
            End = new DateTime(pYear, pMonth, DateTime.DaysInMonth(pYear,pMonth));
        }

        #endregion
    }
}
