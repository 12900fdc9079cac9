/*
 * Wraps one DayTimeSpan for the hour filter list and adds an IsSelected flag with change
 * notification. The hour filter reads this flag to decide which spans it exports and applies.
 * ToDataTransferObject returns the wrapped span itself, creating an empty one if none is set.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.ByHourFilter.Elements
{
    /// <summary>
    /// View-Model des Zeitraumes
    /// </summary>
    public class HourSpanVM : AConvertableViewModel<DayTimeSpan>
    {
        private bool mIsSelected;

        #region ctor

        public HourSpanVM(DayTimeSpan pDto)
            : base(pDto)
        {
        }

        #endregion

        /// <summary>
        ///     Signalisiert, dass das Item selektiert wurde.
        /// </summary>
        public bool IsSelected
        {
            get { return mIsSelected; }
            set
            {
                mIsSelected = value;
                ThrowPropertyChangedEvent("IsSelected");
            }
        }

        #region public methods

        public override DayTimeSpan ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new DayTimeSpan();
            }
            return Model;
        }

        /// <summary>
        /// Empty: nothing is copied out of the span, so callers read From and Until through Model.
        /// </summary>
        public sealed override void SetValues(DayTimeSpan pModel)
        {
        }

        #endregion
    }
}
