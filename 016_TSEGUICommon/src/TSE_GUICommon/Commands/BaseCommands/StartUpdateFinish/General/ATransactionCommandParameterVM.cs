/*
 * Edits the fields shared by transaction parameters: client ID, additional data, the process type
 * and the process data. SetValues copies the first two from the model and resets the process data,
 * and ToDataTransferObject writes all four back into the same model instance. Process data and the
 * process-type selection are both built lazily on first read. A change of the selected type
 * replaces the process data with a blank view model of that type, so anything entered before is
 * dropped. Clear and ToDataTransferObject read ProcessType, which creates the selection if it did
 * not exist yet.
 */
using CytaNex.Commands.BaseCommands.Transaction;
using CytaNex.Commands.BaseCommands.Transaction.Finish;
using CytaNex.Commands.BaseCommands.Transaction.Start;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using TSE_GUICommon.CertifiedData.Transaction.ProcessData;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;
using TSE_GUICommon.General.EnumSelection;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.General
{
    public abstract class ATransactionCommandParameterVM : ACommandParameterVM, IConvertableViewModel<ATransactionParameter>
    {
        private string mClientID;
        public string ClientID
        {
            get
            {
                return mClientID;
            }
            set
            {
                mClientID = value;
                ThrowPropertyChangedEvent("ClientID");
            }
        }

        private AProcessDataVM mProcessData;
        /// <summary>
        /// The first read builds the view model from Model.ProcessData, so Model must be set by
        /// then. After SetValues stores null here, the next read rebuilds it from the new model.
        /// </summary>
        public AProcessDataVM ProcessData
        {
            get
            {
                if(mProcessData == null)
                {
                    mProcessData = ProcessDataVMFactory.BuildVM(Model.ProcessData);
                }
                return mProcessData;
            }
            set
            {
                mProcessData = value;
                this.ThrowPropertyChangedEvent("ProcessData");
            }
        }

        private string mAdditionalData;
        public string AdditionalData
        {
            get
            {
                return mAdditionalData;
            }
            set
            {
                mAdditionalData = value;
                ThrowPropertyChangedEvent("AdditionalData");
            }
        }

        private EnumSelectionVM<AoProcessDataType> mProcessType;
        public EnumSelectionVM<AoProcessDataType> ProcessType
        {
            get
            {
                // The handler is attached before SelectFirstItem, so a change event raised by that
                // first selection already reaches it and rebuilds ProcessData.
                if(mProcessType == null)
                {
                    mProcessType = new EnumSelectionVM<AoProcessDataType>();
                    mProcessType.SelectedItemChanged += SelectedProcessTypeChangedHandler;
                    mProcessType.SelectFirstItem();
                }
                return mProcessType;
            }
            set
            {
                mProcessType = value;
                ThrowPropertyChangedEvent("ProcessType");
            }
        }

        /// <summary>
        /// Discards the current process data and starts a blank one for the newly selected enum
        /// value.
        /// </summary>
        private void SelectedProcessTypeChangedHandler(object psender, ListVM<AoProcessDataType>.SelectedItemChangedEventArgs pargs)
        {
            ProcessData = ProcessDataVMFactory.BuildByProcessDataType(ProcessType.GetEnum());
        }

        public override void Clear()
        {
            this.ClientID = "";
            this.AdditionalData = "";
            // Reading ProcessType here creates the selection if no one has read it yet.
            this.ProcessData = ProcessDataVMFactory.BuildByProcessDataType(ProcessType.GetEnum());
            // Clear leaves a new parameter of the type the model held before (a start-transaction
            // parameter when there was none).
            this.Model = (ATransactionParameter)System.Activator.CreateInstance(Model?.GetType() ?? typeof(TransactionStartParameter));
        }

        /// <summary>
        /// Runs after the base constructor, so the base class has the model before this class
        /// copies its fields.
        /// </summary>
        protected ATransactionCommandParameterVM(ATransactionParameter pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        public ATransactionParameter Model { get; set; }

        public void SetValues(ATransactionParameter pModel)
        {
            Model = pModel;
            // A null model leaves ClientID, AdditionalData and ProcessData as they were; only
            // Model becomes null.
            if (pModel != null)
            {
                this.ClientID = pModel.ClientID;
                this.AdditionalData = pModel.AdditionalData; 
                // Setting ProcessData to null forces the lazy getter to rebuild it from the new
                // model on the next read.
                this.ProcessData = null;
            }
        }

        public ATransactionParameter ToDataTransferObject()
        {
            // Model is created before ProcessData is read below, so the lazy getter has a model to
            // read from.
            if (Model == null)
            {
                Model = new FinishTransactionParameter();
            }
            // The first three fields are written from the view model on every call, overwriting
            // what the model held; the process type is kept while no type was selected.
            this.Model.ProcessData = ProcessDataVMFactory.ToModel(ProcessData);
            this.Model.ClientID = ClientID;
            this.Model.AdditionalData = AdditionalData ;
            this.Model.ProcessType = GetProcessTypeForModel(this.Model.ProcessType);
            return Model;
        }

        /// <summary>
        /// Keeps the model's process type while the selection has not been created; otherwise,
        /// or when the model has none, the selected type is used.
        /// </summary>
        protected ProcessDataDataType GetProcessTypeForModel(ProcessDataDataType pModelType)
        {
            // For example, a parameter loaded with a type and never shown in a type picker keeps
            // that type. Once the selection exists, its choice always wins.
            if (mProcessType == null && pModelType != null)
            {
                return pModelType;
            }
            // When the model has no type and the selection does not exist yet, this read creates
            // it with the first enum value selected.
            return new ProcessDataDataType(ProcessType.GetEnum());
        }
    }
}
