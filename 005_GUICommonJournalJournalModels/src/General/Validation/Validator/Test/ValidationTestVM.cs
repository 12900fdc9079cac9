using System.ComponentModel;
using Common_Journal.JournalModels.General.Validation;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Validation.Message.List;
using GUI_Common_Journal.JournalModels.General.Validation.Validator.Test.TestList;

namespace GUI_Common_Journal.JournalModels.General.Validation.Validator.Test
{
    /// <summary>
    /// One validation test: can be selected, runs in the background and shows its result and
    /// messages.
    /// </summary>
    public class ValidationTestVM : ABaseVM, IConvertableViewModel<AValidationTest>
    {
        private bool mIsSelected;
        private GroupedValidationMessageListVM mMessages;
        private BackgroundWorker mWorker;

        public ValidationTestVM(AValidationTest pModel, ValidationTestListVM pOwner)
        {
            Owner = pOwner;
            SetValues(pModel);
        }

        public ValidationTestListVM Owner { get; set; }

        public AValidationTest Model { get; set; }

        public bool IsSelected
        {
            get => mIsSelected;
            set
            {
                mIsSelected = value;
                ThrowPropertyChangedEvent();
            }
        }

        public GroupedValidationMessageListVM Messages
        {
            get => mMessages;
            set
            {
                mMessages = value;
                ThrowPropertyChangedEvent();
            }
        }

        /// <summary>
        /// Empty text without a model. Otherwise, for example, status S with 80 passed gives "S (80
        /// %)".
        /// </summary>
        public string Result => Model == null ? "" : Model.TestStatus + " (" + Model.PassedInPercent + " %)";

        public bool IsRunning()
        {
            return mWorker != null && mWorker.IsBusy;
        }

        /// <summary>
        /// Runs the test in the background; the messages are shown once it has ended.
        /// </summary>
        public void Run()
        {
            // A second Run while one is busy does nothing, so a test never validates twice at
            // once.
            if (Model == null || IsRunning())
            {
                return;
            }
            mWorker = new BackgroundWorker();
            mWorker.DoWork += (pSender, pE) => Model.DoValidation();
            // This is raised on the thread that started the worker when that thread has a
            // synchronization context, such as the UI thread, so bindings update there.
            mWorker.RunWorkerCompleted += (pSender, pE) => SetValues(Model);
            mWorker.RunWorkerAsync();
        }

        public void SetValues(AValidationTest pModel)
        {
            Model = pModel;
            Caption = pModel?.AppliedTestName;
            // Selection is reset to the model's TestActive on every call, including after each
            // run.
            IsSelected = pModel != null && pModel.TestActive;
            // Without messages, the previous list is kept.
            if (pModel?.Messages != null)
            {
                Messages = new GroupedValidationMessageListVM(pModel.Messages);
            }
            // Result is computed, so its change has to be raised by hand.
            ThrowPropertyChangedEvent(nameof(Result));
        }

        public AValidationTest ToDataTransferObject()
        {
            return Model;
        }
    }
}
