/*
 * Connects a journal data model view model to its validator and runs the validator's tests in the
 * background. The constructor looks up the owner model's validator; without one this view model is
 * hidden and disabled and a notice is shown, otherwise SetValues prepares the tests, wraps them in
 * a test list view model and subscribes to the message list of each test that has one.
 * RunSelectedTestsCommand packs the tests and the owner model into a parameter for a
 * BackgroundWorker, whose result replaces the test list on completion. Message selections in those
 * tests are re-raised as SelectedValidationMessageChanged with this object as sender.
 */
namespace GUI_Common_Journal.JournalModels.General.Validation.Validator
{
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation;
    using Common_Journal.JournalModels.General.Validation;
    using GUI_Common_Journal.Common;
    using GUI_Common_Journal.JournalModels.General.Model;
    using GUI_Common_Journal.JournalModels.General.Validation.Message;
    using GUI_Common_Journal.JournalModels.General.Validation.Validator.Exporter;
    using GUI_Common_Journal.JournalModels.General.Validation.Validator.Test;
    using GUI_Common_Journal.JournalModels.General.Validation.Validator.Test.TestList;
    using System;
    using System.ComponentModel;
    using System.Windows;

    public class JournalModelValidatorVM : ABaseVM, IConvertableViewModel<AValidator>
    {
        /// <summary>
        /// Visible only when no validator could be found for the owner's model.
        /// </summary>
        private Visibility mNoValidationMethodsFoundVisibility;

        private ValidationTestListVM mTests;

        private BackgroundWorker mValidationWorker;

        private RelayCommand mRunSelectedTestsCommand;

        private ValidationMessageExporterVM mExporter;

        public delegate void SelectedValidationMessageChangedEvent(object pSender, SelectedValidationMessageChangedEventArgs pArgs);

        public AJournalDataModelVM Owner { get; set; }

        /// <summary>
        /// Raised with this view model as sender whenever a message is selected in a test message
        /// list subscribed in SetValues.
        /// </summary>
        public event SelectedValidationMessageChangedEvent SelectedValidationMessageChanged;

        protected virtual void OnSelectedValidationMessageChanged(object pPsender, SelectedValidationMessageChangedEventArgs pPargs)
        {
            var handler = this.SelectedValidationMessageChanged;
            if (handler != null)
            {
                handler(pPsender, pPargs);
            }
        }

        /// <summary>
        /// Forwards the newly selected message; missing arguments are forwarded as a null
        /// selection.
        /// </summary>
        private void SelectedValidationMessageChangedHandler(object pPsender, ListVM<ValidationMessageVM>.SelectedItemChangedEventArgs pArgs)
        {
            if (pArgs != null)
            {
                this.OnSelectedValidationMessageChanged(this, new SelectedValidationMessageChangedEventArgs(pArgs.NewItem));
            }
            else
            {
                this.OnSelectedValidationMessageChanged(this, new SelectedValidationMessageChangedEventArgs(null));
            }
        }

        public class SelectedValidationMessageChangedEventArgs
        {
            public SelectedValidationMessageChangedEventArgs(ValidationMessageVM pSelected)
            {
                this.SelectedMessage = pSelected;
            }

            public ValidationMessageVM SelectedMessage { get; set; }
        }

        /// <summary>
        /// GetValidatorByModel throws when the owner, its model or the model's validator is
        /// missing, and the catch then shows the notice and hides and disables this view model. The
        /// finally block acts only when a validator was found, since a thrown lookup leaves
        /// validator null.
        /// </summary>
        public JournalModelValidatorVM(AJournalDataModelVM pOwner)
        {
            this.Owner = pOwner;
            
            AValidator validator = null;
            try
            {
                validator = this.GetValidatorByModel();
            }
            catch (Exception)
            {
                this.NoValidationMethodsFoundVisibility = Visibility.Visible;
                this.SetInvisible();
                this.SetDisabled();
            }

            finally
            {
                if (validator != null)
                {
                    this.NoValidationMethodsFoundVisibility = Visibility.Collapsed;
                    this.SetVisible(true);
                    this.SetEnabled(true);
                    this.SetValues(validator);
                }
            }
        }

        /// <summary>
        /// Created once on first access and then reused for every run, so its handlers are attached
        /// only once.
        /// </summary>
        public BackgroundWorker ValidationWorker
        {
            get
            {
                if (this.mValidationWorker == null)
                {
                    this.mValidationWorker = new BackgroundWorker { WorkerReportsProgress = true };
                    this.mValidationWorker.DoWork += ValidationWorkerDoWork;
                    this.mValidationWorker.RunWorkerCompleted += this.ValidationWorkerCompleted;
                }

                return this.mValidationWorker;
            }
        }

        /// <summary>
        /// RunWorkerCompleted is raised on the thread that started the worker, so Tests can be
        /// updated here. A failed run is logged; it and a null result leave the current tests
        /// untouched.
        /// </summary>
        private void ValidationWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pE)
        {
            if (pE != null && pE.Error != null)
            {
                Log.Error("Validation failed", pE.Error);
                return;
            }
            // DoWork leaves Result null when it had no usable argument, so such runs change
            // nothing.
            if (pE == null || pE.Result == null)
            {
                return;
            }

            var result = pE.Result as ValidationTestList;
            if (this.Tests != null)
            {
                // An existing list is cleared and refilled in place, so bindings to Tests keep the
                // same object; a new list is created only when none exists yet.
                this.Tests.Clear();
                this.Tests.SetValues(result);
            }
            else
            {
                this.Tests = new ValidationTestListVM(result, this);
            }
        }

        /// <summary>
        /// Static and run on the worker's background thread, so it touches no view model state; its
        /// only output is pE.Result, the test list returned by the model's RunValidationTests.
        /// </summary>
        private static void ValidationWorkerDoWork(object pSender, DoWorkEventArgs pE)
        {
            if (pE == null || pE.Argument == null)
            {
                return;
            }

            var modelValidationParameter = pE.Argument as ModelValidationParameter;
            if (modelValidationParameter == null || modelValidationParameter.ModelToValidate == null)
            {
                return;
            }

            pE.Result = modelValidationParameter.ModelToValidate.RunValidationTests(modelValidationParameter);
        }

        public RelayCommand RunSelectedTestsCommand
        {
            get
            {
                if (this.mRunSelectedTestsCommand == null)
                {
                    this.mRunSelectedTestsCommand = new RelayCommand(this.RunSelectedTestsCommandExecute, this.RunSelectedTestsCommandCanExecute);
                }

                return this.mRunSelectedTestsCommand;
            }
        }

        private void RunSelectedTestsCommandExecute(object pObj)
        {
            this.RunSelectedTests();
        }

        /// <summary>
        /// The command can always execute, even while a run is in progress.
        /// </summary>
        private bool RunSelectedTestsCommandCanExecute(object pObj)
        {
            return true;
        }

        /// <summary>
        /// Created on first read with this validator view model as its owner.
        /// </summary>
        public ValidationMessageExporterVM Exporter
        {
            get
            {
                if (this.mExporter == null)
                {
                    this.mExporter = new ValidationMessageExporterVM(this);
                }

                return this.mExporter;
            }

            set
            {
                this.mExporter = value;
                ThrowPropertyChangedEvent("Exporter");
            }
        }

        public ValidationTestListVM Tests
        {
            get
            {
                return this.mTests;
            }

            set
            {
                this.mTests = value;
                ThrowPropertyChangedEvent("Tests");
            }
        }

        public Visibility NoValidationMethodsFoundVisibility
        {
            get
            {
                return this.mNoValidationMethodsFoundVisibility;
            }

            set
            {
                this.mNoValidationMethodsFoundVisibility = value;
                ThrowPropertyChangedEvent("NoValidationMethodsFoundVisibility");
            }
        }

        /// <summary>
        /// The plain exceptions thrown here are caught by the constructor, which turns them into
        /// the no-validation notice.
        /// </summary>
        private AValidator GetValidatorByModel()
        {
            if (this.Owner == null || this.Owner.Model == null)
            {
                throw new Exception("OwnerModel not set");
            }

            if (this.Owner.Model.Validator == null)
            {
                throw new Exception("Model has no validator");
            }

            return this.Owner.Model.Validator;
        }

        /// <summary>
        /// Requires Tests and Owner to be set, which happens only when a validator was found. The
        /// ValidationWorker getter creates the worker on demand, so the null check always passes;
        /// BackgroundWorker.RunWorkerAsync throws InvalidOperationException while a previous run is
        /// still busy.
        /// </summary>
        private void RunSelectedTests()
        {
            var validationParameter = new ModelValidationParameter
            {
                TestsToRun = this.Tests.ToDataTransferObject(),
                ModelToValidate = this.Owner.Model
            };

            if (this.ValidationWorker != null)
            {
                this.ValidationWorker.RunWorkerAsync(validationParameter);
            }
        }

        public AValidator Model { get; set; }

        /// <summary>
        /// TestList is read only after InitTests has run against the owner's model. Then the first
        /// test is selected and each test's message list is subscribed, so selections reach
        /// SelectedValidationMessageChanged.
        /// </summary>
        public void SetValues(AValidator pModel)
        {
            this.Model = pModel;
            if (this.Model == null || this.Owner == null)
            {
                return;
            }

            this.Model.InitTests(this.Owner.Model);

            this.Tests = new ValidationTestListVM(this.Model.TestList, this);

            this.Tests.SelectFirstItem();

            if (this.Tests.Items != null)
            {
                foreach (var vm in this.Tests.Items)
                {
                    if (vm != null && vm.Messages != null)
                    {
                        vm.Messages.SelectedItemChanged += this.SelectedValidationMessageChangedHandler;
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the held validator reference itself.
        /// </summary>
        public AValidator ToDataTransferObject()
        {
            return this.Model;
        }
    }
}
