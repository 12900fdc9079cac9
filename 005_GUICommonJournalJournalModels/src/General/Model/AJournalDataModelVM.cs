/*
 * Gives each journal view model one AJournalDataModel and builds the interpreter, validator,
 * converter and analyzer view models from it on first read. The constructor passes the model to
 * the status-consuming base, then sets Model and Caption through SetValues. A validation selection
 * runs from the validator's event through the DataOriginInfoVM overload to the DataOriginInfo
 * overload, which subclasses override to select data. The two display switches store their value,
 * call an overridable hook and then raise the change notification.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.DataModel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Analysis;
using GUI_Common_Journal.JournalModels.General.Conversion;
using GUI_Common_Journal.JournalModels.General.Interpreter;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;
using GUI_Common_Journal.JournalModels.General.Validation.Validator;

namespace GUI_Common_Journal.JournalModels.General.Model
{
    /// <summary>
    /// Base of every journal view model: wraps one AJournalDataModel, shows the progress of its
    /// workers and hands on the interpreter, validator, converter and analyzer view models of the
    /// model.
    /// Selecting a validation message selects the data it points at.
    /// </summary>
    public abstract class AJournalDataModelVM : AStatusComsumingBaseVM, IConvertableViewModel<AJournalDataModel>
    {
        private JournalInterpreterVM mInterpreter;
        private JournalModelValidatorVM mValidator;
        private JournalConverterListVM mConverter;
        private AJournalAnalyzerVM mAnalyzer;
        private bool mShowDebugInformation;
        private bool mShowNotes;

        protected AJournalDataModelVM(AJournalDataModel pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        public AJournalDataModel Model { get; set; }

        /// <summary>
        /// A null model clears Model but keeps the previous Caption, because the name is read only
        /// from a present model.
        /// </summary>
        public void SetValues(AJournalDataModel pModel)
        {
            Model = pModel;
            if (Model != null)
            {
                Caption = Model.GetDataModelName();
            }
        }

        public AJournalDataModel ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// The folder the journal was loaded from, or null.
        /// </summary>
        public string BasePath => Model?.BasePath?.FullName;

        /// <summary>
        /// Built once on first read and then kept. While Model is null this returns null without
        /// caching, so a read after a model is set builds it. Replacing Model through SetValues
        /// does not rebuild an instance that already exists.
        /// </summary>
        public JournalInterpreterVM Interpreter =>
            mInterpreter ?? (Model == null ? null : mInterpreter = new JournalInterpreterVM(this));

        public JournalModelValidatorVM Validator
        {
            get
            {
                if (mValidator == null && Model != null)
                {
                    // The handler is attached only here, when the validator is created, so each
                    // validator instance is subscribed exactly once.
                    mValidator = new JournalModelValidatorVM(this);
                    mValidator.SelectedValidationMessageChanged += SelectedValidationMessageChangedHandler;
                }
                return mValidator;
            }
        }

        /// <summary>
        /// Owner links the converter list back to this journal view model.
        /// </summary>
        public JournalConverterListVM Converter =>
            mConverter ?? (Model == null ? null : mConverter = new JournalConverterListVM(Model.Converter) { Owner = this });

        /// <summary>
        /// This also needs the model's Analyzer, so a model without one yields null on every read.
        /// </summary>
        public AJournalAnalyzerVM Analyzer =>
            mAnalyzer ?? (Model?.Analyzer == null ? null : mAnalyzer = new AJournalAnalyzerVM(Model.Analyzer));

        public bool ShowDebugInformation
        {
            get => mShowDebugInformation;
            set
            {
                mShowDebugInformation = value;
                // The hook runs before the notification, so bound views are told of the new value
                // only after the subclass has applied it.
                SetDebugInformationVisible(value);
                ThrowPropertyChangedEvent();
            }
        }

        public bool ShowNotes
        {
            get => mShowNotes;
            set
            {
                mShowNotes = value;
                ShowNotesVisible(value);
                ThrowPropertyChangedEvent();
            }
        }

        private void SelectedValidationMessageChangedHandler(object pSender, JournalModelValidatorVM.SelectedValidationMessageChangedEventArgs pArgs)
        {
            var origin = pArgs?.SelectedMessage?.DataOrigin;
            if (origin != null)
            {
                SelectDataByDataOrigin(origin);
            }
        }

        /// <summary>
        /// Unwraps the view model's DataOriginInfo and forwards it to the overload that subclasses
        /// override. A null argument or a null model selects nothing.
        /// </summary>
        public virtual void SelectDataByDataOrigin(DataOriginInfoVM pArgs)
        {
            if (pArgs?.Model != null)
            {
                SelectDataByDataOrigin(pArgs.Model);
            }
        }

        /// <summary>
        /// Models without selectable data keep this: there is nothing to select.
        /// </summary>
        public virtual void SelectDataByDataOrigin(DataOriginInfo pDataOrigin) { }

        protected virtual void SetDebugInformationVisible(bool pShow) { }

        protected virtual void ShowNotesVisible(bool pShow) { }

        /// <summary>
        /// Runs once the model's interpretation has ended, to rebuild what shows interpreted data.
        /// </summary>
        public virtual void RunAfterInterpretingAction() { }
    }
}
