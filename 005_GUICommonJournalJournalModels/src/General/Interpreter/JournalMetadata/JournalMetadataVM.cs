/*
 * Wraps a JournalMetadata model for binding and exposes its producer list, time range and number
 * ranges as child view models. The constructor passes the model through SetValues, which replaces
 * null with a new empty JournalMetadata, so Model is set after construction unless it is
 * reassigned later. Each child view model is built lazily on its first get from the current Model
 * and then cached. SetValues does not reset those caches, so after the model is swapped the
 * children keep showing the earlier model unless their setters are used.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.General;
using GUI_Common_Journal.General.NumberRange;
using GUI_Common_Journal.JournalModels.General.Interpreter.JournalMetadata.JournalProducer;

using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;

namespace GUI_Common_Journal.JournalModels.General.Interpreter.JournalMetadata
{
    public class JournalMetadataVM 
        : ABaseVM
        , IConvertableViewModel<Common_Journal.JournalModels.General.Interpreter.JournalMetadata.JournalMetadata>
    {
        #region Declaration

        private JournalProducerListVM mJournalProducer;
        private TimeRangeVM mTimeRange;
        private NumberRangesVM mNumberRanges;

        #endregion

        public JournalMetadataVM(Common_Journal.JournalModels.General.Interpreter.JournalMetadata.JournalMetadata pModel)
        {
            SetValues(pModel);
        }

        public JournalProducerListVM JournalProducer
        {
            get {
                // While Model is null the getter returns null without caching it, so a later get
                // tries again once a model is present.
                if (mJournalProducer == null && Model != null)
                {
                    mJournalProducer = new JournalProducerListVM(Model.DataProducerInfo);
                }
                return mJournalProducer; 
            }
            // Assigning null clears the cache, and the next get rebuilds the child from the
            // current Model.
            set { mJournalProducer = value; ThrowPropertyChangedEvent("JournalProducer"); }
        }

        public TimeRangeVM TimeRange
        {
            get 
            {
                if (mTimeRange == null && Model != null)
                {
                    mTimeRange = new TimeRangeVM(Model.TimeRange);
                }
                
                return mTimeRange; 
            }
            set { mTimeRange = value; ThrowPropertyChangedEvent("TimeRange"); }
        }

        public NumberRangesVM NumberRanges
        {
            get 
            {
                if (mNumberRanges == null && Model != null)
                {
                    mNumberRanges = new NumberRangesVM(Model.NumberRanges);
                }
                
                return mNumberRanges;
            }
            set { mNumberRanges = value; ThrowPropertyChangedEvent("NumberRanges"); }
        }

        #region IConvertableViewModel
        public Common_Journal.JournalModels.General.Interpreter.JournalMetadata.JournalMetadata ToDataTransferObject()
        {
            // Hands back the held model reference itself, so changes made to the returned object
            // also show up through this view model.
            return Model;
        }
        #endregion

        #region IModelHolder
        public Common_Journal.JournalModels.General.Interpreter.JournalMetadata.JournalMetadata Model { get; set; }
        #endregion

        #region Helpers

        public void SetValues(Common_Journal.JournalModels.General.Interpreter.JournalMetadata.JournalMetadata pModel)
        {
            // A null input becomes an empty JournalMetadata, so the lazy getters find a model to
            // build their children from.
            if (pModel == null)
            {
                pModel = new Common_Journal.JournalModels.General.Interpreter.JournalMetadata.JournalMetadata();
            }

            Model = pModel;
        }

        #endregion
    }
}
