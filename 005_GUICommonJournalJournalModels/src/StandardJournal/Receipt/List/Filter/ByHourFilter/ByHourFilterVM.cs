/*
 * Filters the receipt list by hour of day. It keeps one selectable HourSpanVM per hour, from
 * 00:00–00:59 through 23:00–23:59. Commands can select these as morning or afternoon blocks, and
 * SetValues can load a selection from a stored HourFilterDTO. ToDataTransferObject writes the
 * active flag and the selected spans back into the DTO. ApplyFilter collapses each receipt in the
 * owner's owner's visible list whose end hour falls in no selected span. ApplyFilter needs the
 * owner passed to the public constructor; the private constructor leaves Owner null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common_Journal.JournalModels.StandardJournal.Current.General;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.ByHourFilter;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.Abstract;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.ByHourFilter.Elements;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.ByHourFilter
{
    public class ByHourFilterVM : AFilterVM<HourFilterDTO>
    {
        #region fields

        private RelayCommand mSelectAfternoonCommand;
        private RelayCommand mSelectedMorningCommand;
        private ReceiptListFilterVM mOwner;
        private ObservableCollection<HourSpanVM> mSpans;

        #endregion

        /// <summary>
        /// Every instance starts with the 24 hourly spans, none selected, around a fresh empty DTO.
        /// </summary>
        private ByHourFilterVM() : base(new HourFilterDTO())
        {
            InitSpans();
        }

        public ByHourFilterVM(ReceiptListFilterVM pOwner)
            : this()
        {
            mOwner = pOwner;
        }

        #region properties

        public ReceiptListFilterVM Owner
        {
            get { return mOwner; }
            set { mOwner = value; }
        }

        public ObservableCollection<HourSpanVM> Spans
        {
            get { return mSpans; }
            set
            {
                mSpans = value;
                ThrowPropertyChangedEvent("Spans");
            }
        }

       

        public RelayCommand SelectAfternoonCommand
        {
            get
            {
                if (mSelectAfternoonCommand == null)
                {
                    mSelectAfternoonCommand = new RelayCommand(SelectAfternoonCommandExecute, SelectAfternoonCommandCanExecute);
                }
                return mSelectAfternoonCommand;
            }
            set
            {
                mSelectAfternoonCommand = value;
                ThrowPropertyChangedEvent("SelectAfternoonCommand");
            }
        }

        public RelayCommand SelectedMorningCommand
        {
            get
            {
                if (mSelectedMorningCommand == null)
                {
                    mSelectedMorningCommand = new RelayCommand(SelectedMorningCommandExecute, SelectedMorningCommandCanExecute);
                }
                return mSelectedMorningCommand;
            }
            set { mSelectedMorningCommand = value; }
        }

        #endregion

        #region command definitions

        /// <summary>
        /// Selects by position. With the 24 hourly spans, indices 13 to 23 (13:00 to 23:59) become
        /// selected and all others, including index 12, are deselected. Any span appended by
        /// SetValues sits at index 24 or later and is selected too.
        /// </summary>
        private void SelectAfternoonCommandExecute(object pObj)
        {
            var i = 0;
            foreach (var e in Spans)
            {
                e.IsSelected = i > 12;
                i++;
            }
        }

        private static bool SelectAfternoonCommandCanExecute(object pObj)
        {
            return true;
        }

        /// <summary>
        /// Indices 0 to 11 (00:00 to 11:59) become selected; index 12 and every later span,
        /// appended ones included, are deselected.
        /// </summary>
        private void SelectedMorningCommandExecute(object pObj)
        {
            var i = 0;
            foreach (var e in Spans)
            {
                e.IsSelected = i < 12;
                i++;
            }
        }

        private static bool SelectedMorningCommandCanExecute(object pObj)
        {
            return true;
        }

        #endregion

        #region public methods

        public override HourFilterDTO ToDataTransferObject()
        {
            // now transform the viewmodel into a data transfer object
            if (Model == null)
            {
                Model = new HourFilterDTO();
            }

            Model.IsActive = FilterActive;

            // The span list is rebuilt on every call, so it holds exactly the spans selected now;
            // its entries are the DayTimeSpan objects the span view models wrap.
            Model.Spans = new List<DayTimeSpan>();
            if (Spans != null)
            {
                foreach (var span in Spans)
                {
                    if (span.IsSelected)
                    {
                        Model.Spans.Add(span.ToDataTransferObject());
                    }
                }
            }
            return Model;
        }

        /// <summary>
        /// A model without spans keeps the current list. Otherwise the 24 hours are rebuilt and the
        /// model's spans are marked selected; a span that is not one of them is added, selected.
        /// </summary>
        public sealed override void SetValues(HourFilterDTO pModel)
        {
            // if the model has no spans, there is nothing to translate to viewmodel
            if (pModel.Spans == null) return;
            // Resetting first clears any earlier selection, so only the model's spans end up
            // selected. Matching is on exact From and Until: 08:00–08:59 selects the entry at
            // index 8. A span of 08:00–09:30 matches nothing and is appended as an extra selected
            // span, and a repeat of it later finds that appended entry.
            InitSpans();
            foreach (var span in pModel.Spans)
            {
                var lExisting = span == null ? null : Spans.FirstOrDefault(s => s != null && s.Model != null && s.Model.From == span.From && s.Model.Until == span.Until);
                if (lExisting != null)
                {
                    lExisting.IsSelected = true;
                }
                else
                {
                    AddSpan(new HourSpanVM(span));
                }
            }
        }

        private void InitSpans()
        {
            var lHours = new List<DayTimeSpan>();
            for (var i = 0; i < 24; i++)
            {
                lHours.Add(new DayTimeSpan {From = new TimeSpan(i, 0, 0), Until = new TimeSpan(i, 59, 0)});
            }
            Spans = new ObservableCollection<HourSpanVM>();
            foreach (var ts in lHours)
            {
                Spans.Add(new HourSpanVM(ts));
            }
        }

        /// <summary>
        /// The span is marked selected before the duplicate check. If an equal span already exists,
        /// the passed one is dropped and the existing entry keeps its own selection.
        /// </summary>
        private void AddSpan(HourSpanVM pSpan)
        {
            pSpan.IsSelected = true;
            if (!SpanAlreadyExist(pSpan))
            {
                Spans.Add(pSpan);
            }
        }

        /// <summary>
        /// Linear search on From and Until; a null span or one without a model never counts as
        /// existing.
        /// </summary>
        private bool SpanAlreadyExist(HourSpanVM pSpan)
        {
            if (pSpan == null || pSpan.Model == null) return false;
            var lExists = false;
            if (Spans != null)
            {
                foreach (var lHourSpan in Spans)
                {
                    if (lHourSpan != null && lHourSpan.Model != null && (lHourSpan.Model.From == pSpan.Model.From && lHourSpan.Model.Until == pSpan.Model.Until))
                    {
                        lExists = true;
                        break;
                    }
                }
            }
            return lExists;
        }

        public void ApplyFilter()
        {
            // An inactive filter or an empty span list leaves every receipt as it is.
            if (!FilterActive || Spans == null || Spans.Count < 1) return;

            // receipts visible for filtereing
            var lReceipts = Owner.Owner.GetVisibleItems();
            // A receipt stays visible if its end time's hour lies between a selected span's From
            // and Until hours, inclusive. Minutes are ignored, so a receipt at 14:35 matches
            // 14:00–14:59, and a span of 08:00–09:30 covers all of 08:00 to 09:59. With the filter
            // active and no span selected, every receipt is collapsed. Receipts are only collapsed
            // here, never made visible again.
            foreach (var t in lReceipts)
            {
                var lInSelectedSpan = false;
                foreach (var ts in Spans)
                {
                    if (!ts.IsSelected) continue;
                    // was the receipt created between the given hours?
                    var ts1 = (t.Model.Header.EndDateTime);
                    if (ts1.Hour <= ts.Model.Until.Hours && t.Model.Header.EndDateTime.Hour >= ts.Model.From.Hours)
                    {
                        lInSelectedSpan = true;
                        break;
                    }
                }
                if (!lInSelectedSpan)
                {
                    t.VMVisibility = System.Windows.Visibility.Collapsed;
                }
            }
        }
        #endregion
    }
}
