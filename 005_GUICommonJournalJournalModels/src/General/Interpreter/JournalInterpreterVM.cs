using System;

using System.ComponentModel;

using GUI_Common_Journal.Common;
using GUI_Common_Journal.General;
using GUI_Common_Journal.JournalModels.General.Interpreter.InterpreterMetadata;
using GUI_Common_Journal.JournalModels.General.Interpreter.Index;
using GUI_Common_Journal.JournalModels.General.Interpreter.InterpretationParameter;
using GUI_Common_Journal.JournalModels.General.Interpreter.JournalMetadata;
using GUI_Common_Journal.JournalModels.General.Model;

using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.JournalModels.General.Interpreter.InterpreterMetadata;

namespace GUI_Common_Journal.JournalModels.General.Interpreter
{
    /// <summary>
    /// GUI object for a ...
    /// This is interface to lower layer, we don't use models name here, because we need a interface for the model,
    /// so we cold create differten kind of DataModels in the future and call them all JournalDataModel on this layer.
    /// </summary>
    public class JournalInterpreterVM : AStatusComsumingBaseVM
    {
        #region declarations
        private RelayCommand mInterpreteCommand;
        private BackgroundWorker mInterpreteWorker;
        private JournalIndexVM mJournalIndex;
        private General.Interpreter.InterpreterMetadata.InterpreterMetadataVM mInterpreterMetadata;
        private General.Interpreter.InterpretationParameter.InterpretationParameterVM mInterpretationParameter;
        private BackgroundWorker mIndexWorker;
        private JournalMetadataVM mJournalMetadata;
        private System.Windows.Visibility mAnyDataInterpretedVisibility;
        #endregion

        /// <summary>
        /// GUI layer model, contains this lower model.
        /// </summary>
        public AJournalDataModelVM Owner { get; set; }

        /// <summary>
        /// Create a view model for the journal interpretation services.
        /// To let those service register itself to the given model.
        /// </summary>
        /// <param name="pOwner">Data model containing all information about a journal.</param>
        public JournalInterpreterVM(AJournalDataModelVM pOwner) : base(pOwner.Model)
        {
            //store the parent layer.
            this.Owner = pOwner;

            // Owner was already dereferenced in the base call, so a null owner throws before
            // reaching this check.
            if (Owner == null)
            {
                // the navigation is not done yet and journal opening preliminary terminated.
                return;
            }

            //link the last lower layer model method.
            this.Model = Owner.Model;

            // Register the background worker if necessary
            if (Model?.IndexCreator != null)
            {
                // The model's own workers do the real work; this view model only listens for their
                // progress and completion.
                Model.IndexCreator.RunWorkerCompleted 
                    += IndexCreationCompletedHandler;

                Model.IndexCreator.ProgressChanged 
                    += BackgroundWorkerStatusHandler;
            }

            // Register the background worker if necessary.
            if (Model?.InterpreteWorker != null)
            {
                // Completion of the model's interpretation is what makes the interpreted data
                // visible and refreshes the metadata.
                Model.InterpreteWorker.RunWorkerCompleted 
                    += InterpreteCompleteHandler;

                Model.InterpreteWorker.ProgressChanged 
                    += BackgroundWorkerStatusHandler;
            }

            AnyDataInterpretedVisibility = System.Windows.Visibility.Collapsed;
        }

        #region bindable commands

        /// <summary>
        /// Created on first access so the command binds to this instance's handlers.
        /// </summary>
        public RelayCommand InterpreteCommand
        {
            get
            {
                if (mInterpreteCommand == null)
                {
                    mInterpreteCommand = new RelayCommand(InterpreteExecute, InterpreteCanExecute);
                }
                return mInterpreteCommand;
            }
        }

        /// <summary>
        /// Disabled while the model's worker is busy, since a BackgroundWorker throws if started
        /// twice.
        /// </summary>
        private bool InterpreteCanExecute(object pObj)
        {
            return Model?.InterpreteWorker != null && (Model.InterpreteWorker.IsBusy == false);
        }

        /// <summary>
        /// Passing "ByFilter" as the command parameter uses the user's filter settings; any other
        /// value, or null, interprets with default parameters.
        /// </summary>
        private void InterpreteExecute(object pObj)
        {
            //Check for impossible case.
            if (Model == null || Model.InterpreteWorker == null || Model.InterpreteWorker.IsBusy)
            {
                return;
            }

            // Parse the Parameter
            string lArgumentInfoText = "";
            if (pObj != null)
            {
                lArgumentInfoText = pObj.ToString();
            }

            // Shows loading before the worker starts; LoadingComplete is called from the
            // completion handlers.
            StartLoading();
             

            //Assamble arguments
            Common_Journal.JournalModels.General.InterpretationParameter lInterpretationParameter = new Common_Journal.JournalModels.General.InterpretationParameter();
            if (lArgumentInfoText == "ByFilter" && InterpretationParameter != null)
            {
                lInterpretationParameter = InterpretationParameter.ToDataTransferObject();
            }

            // Run the Interpretation Procedure.
            InterpreteWorker?.RunWorkerAsync(lInterpretationParameter);
        }

        /// <summary>
        /// This worker only hands off to the model's worker, so its own completion comes almost at
        /// once, well before interpretation finishes.
        /// </summary>
        public BackgroundWorker InterpreteWorker
        {
            get
            {
                if (mInterpreteWorker == null)
                {
                    mInterpreteWorker = new BackgroundWorker();
                    mInterpreteWorker.DoWork += InterpreteDoWork;
                    mInterpreteWorker.RunWorkerCompleted += InterpreteDoWorkCompleted;
                }
                return mInterpreteWorker;
            }
        }

        public BackgroundWorker IndexWorker
        {
            get
            {
                if (mIndexWorker == null)
                {
                    mIndexWorker = new BackgroundWorker();
                    mIndexWorker.DoWork += IndexWorkerDoWork;
                }
                return mIndexWorker;
            }
        }

        #endregion

        /// <summary>
        /// Runs on a pool thread and starts the model's index worker from there; CreateIndex starts
        /// it only when it is not busy.
        /// </summary>
        private void IndexWorkerDoWork(object pSender, DoWorkEventArgs pE)
        {
            // check for impossible case
            if (Model == null ||
                Model.IndexCreator == null ||
                Model.IndexCreator.IsBusy)
            {
                return;
            }
            
            
            StartLoading();

            // run the Creation of the index dirctionary.
            Model?.IndexCreator?.RunWorkerAsync();
        }

        /// <summary>
        /// Fires when the hand-off worker ends, not when interpretation ends;
        /// InterpreteCompleteHandler runs later with the final metadata.
        /// </summary>
        private void InterpreteDoWorkCompleted(object pSender, RunWorkerCompletedEventArgs pE)
        {
            LoadingComplete();

            //read update the metadata
            if (Model != null)
            {
                InterpreterMetadata = new InterpreterMetadataVM(Model.InterpreterMetadata);
            }
        }

        /// <summary>
        /// Worker predicte that handles the Interpretation fuctions.
        /// </summary>
        /// <param name="pSender">The Background Worker that is ussed to do some tough stuf in the Background.</param>
        /// <param name="pE">Eventparameter containing the arguments.</param>
        private void InterpreteDoWork(object pSender, DoWorkEventArgs pE)
        {
            // Passes the parameter on unchanged; a null or foreign argument becomes a null
            // parameter for the model's worker.
            if (pE == null)
            {
                return;
            }

            //Extract the argument.
            Common_Journal.JournalModels.General.InterpretationParameter lParameter = pE.Argument as Common_Journal.JournalModels.General.InterpretationParameter;

            //Call the background Interpretation service inside the real model layer.
            Model?.InterpreteWorker?.RunWorkerAsync(lParameter);
        }

        /// <summary>
        /// Hanlder wich is invoced after the real model has terminatetd the interpretation thread.
        /// </summary>
        /// <param name="pSender"></param>
        /// <param name="pE"></param>
        private void InterpreteCompleteHandler(object pSender, RunWorkerCompletedEventArgs pE)
        {
            // Check for clear parent page rural after loading is done.
            Owner?.RunAfterInterpretingAction();

            //update the metadata
            if (Model != null && Model.InterpreterMetadata != null)
            {
                // A new view model is assigned so the property change notifies bindings.
                InterpreterMetadata = new InterpreterMetadataVM(Model.InterpreterMetadata);
            }

            LoadingComplete();
            // Stays collapsed from construction until the first interpretation completes.
            AnyDataInterpretedVisibility = System.Windows.Visibility.Visible;
        }


        /// <summary>
        /// Reuses the existing index view model when present so bindings to it stay valid.
        /// </summary>
        private void IndexCreationCompletedHandler(object pSender, RunWorkerCompletedEventArgs pE)
        {
            if (Model != null)
            {
                if (JournalIndex == null)
                {
                    // Not reached while Model is set, because the JournalIndex getter creates an
                    // empty index then.
                    JournalIndex = new JournalIndexVM(Model.JournalIndex);
                }
                else
                {
                    JournalIndex.SetValues(pModel: Model.JournalIndex);
                }
            }

            //Update InterpretationParameter
            InterpretationParameter = new InterpretationParameterVM(null, JournalIndex);

            if (JournalIndex != null)
            {
                // Metadata, parameters and month list are all rebuilt from the new index so the
                // filter offers only months present in the journal.
                JournalMetadata = JournalIndex.GetMetadata();

                // Get all available months
                if (JournalIndex.Model != null)
                {
                    DateList lAvailableMonth = JournalIndex.Model.GetAllDates();
                    if (lAvailableMonth != null)
                    {
                        Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter.DateFilter.MonthList lMonthlist = lAvailableMonth.GetAsMonthList();
                        // Skipped when the index gives no dates, leaving the months from the
                        // parameter constructor.
                        InterpretationParameter.AvailableMonths = new GUI_Common_Journal.JournalModels.General.Export.Parameter.DateSelectionByMonthVM(lMonthlist);
                    }
                }
            }

            // Runs even without a model, so the loading state set by StartLoading is always
            // cleared here.
            LoadingComplete();
        }

        #region Properties
        public System.Windows.Visibility AnyDataInterpretedVisibility
        {
            get { return mAnyDataInterpretedVisibility; }
            set { mAnyDataInterpretedVisibility = value; ThrowPropertyChangedEvent("AnyDataInterpretedVisibility"); }
        }
                    
        /// <summary>
        /// The Metadata about a journal.
        /// </summary>
        public JournalMetadataVM JournalMetadata
        {
            get { return mJournalMetadata; }
            set { mJournalMetadata = value; ThrowPropertyChangedEvent("JournalMetadata"); }
        }

        /// <summary>
        /// Index of a journal.
        /// </summary>
        public JournalIndexVM JournalIndex
        {
            get {
                // With a model, never returns null; an empty index stands in until indexing
                // completes.
                if (mJournalIndex == null && Model != null )
                {
                    mJournalIndex = new JournalIndexVM(new JournalIndex(null));
                }
                return mJournalIndex;
            }
            set { mJournalIndex = value; ThrowPropertyChangedEvent("JournalIndex"); }
        }

        /// <summary>
        /// The filter parameters used to interpret a journal and will be used to create an export.
        /// </summary>
        public InterpretationParameterVM InterpretationParameter
        {
            get
            {
                // Built lazily from the current index; replaced after every index creation.
                if (mInterpretationParameter == null)
                {
                    mInterpretationParameter = new InterpretationParameter.InterpretationParameterVM(null, JournalIndex);
                }
                return mInterpretationParameter;
            }
            set { mInterpretationParameter = value; ThrowPropertyChangedEvent("InterpretationParameter"); }
        }

        /// <summary>
        /// Metadata of the interpreter.
        /// </summary>
        public InterpreterMetadataVM InterpreterMetadata
        {
            get
            {
                // May wrap a null metadata object if the model has none yet.
                if (mInterpreterMetadata == null && Model != null)
                {
                    mInterpreterMetadata = new InterpreterMetadataVM(Model.InterpreterMetadata);
                }

                return mInterpreterMetadata;
            }
            set { mInterpreterMetadata = value; ThrowPropertyChangedEvent("InterpreterMetadata"); }
        }

        /// <summary>
        /// Base Model.
        /// the navigation is not done yet and journal opening preliminary terminated.
        /// This is an error case.
        /// </summary>
        public AJournalDataModel Model { get; set; }
        #endregion properties

        #region helpers
        private void CreateIndex()
        {
            if (IndexWorker != null && IndexWorker.IsBusy == false)
            IndexWorker.RunWorkerAsync();
        }
        #endregion
    }
}
