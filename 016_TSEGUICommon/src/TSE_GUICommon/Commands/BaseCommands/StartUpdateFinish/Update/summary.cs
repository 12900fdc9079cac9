/*
 * View models for the transaction start, update and finish commands, their parameters and their
 * results, plus a few service commands and results. Each result view model copies the model's
 * values into plain properties once, at construction, and hands the stored model back unchanged.
 * Each parameter view model keeps editable fields and writes them into its model only when
 * ToDataTransferObject runs. Each transaction command view model first converts its Parameter view
 * model and assigns it to the command model, so parameter edits reach the command only at that
 * call. The service commands are passed through as stored.
 */
namespace TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Update {
    /// <summary>
    /// Copies the log time, signature counter and signature value out of an update result.
    /// ToDataTransferObject returns the stored model, so later changes to these properties are
    /// never written back into it.
    /// </summary>
    public class UpdateTransactionResultVM : TSE_GUICommon.Commands.General.Response.AResultVM, TSE_GUICommon.General.IConvertableViewModel<CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionResult> {
        public System.DateTime LogTime { get; set; }
        public CytaNex.Helper.ByteList.ByteList SignatureValue { get; set; }
        public long SignatureCounter { get; set; }
        public UpdateTransactionResultVM(CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionResult pModel) : base(pModel) {
            SetValues(pModel);
        }
        public CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionResult Model { get; set; }
        /// <summary>
        /// A null result is replaced by a new empty UpdateTransactionResult. Model is therefore
        /// non-null after construction, and the copied properties take that object's default
        /// values.
        /// </summary>
        public void SetValues(CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionResult pModel) {
            if (pModel == null) {
                pModel = new CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionResult();
            }
            Model = pModel;
            LogTime = Model.LogTime;
            SignatureCounter = Model.SignatureCounter;
            SignatureValue = Model.SignatureValue;
        }
        public CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionResult ToDataTransferObject() {
            return Model;
        }
    }
    
    /// <summary>
    /// Wraps an UpdateTransactionCommand, and is the only command view model in this set that
    /// builds its own Parameter view model.
    /// </summary>
    public class UpdateTransactionCommandVM : TSE_GUICommon.Commands.General.ACommandVM, TSE_GUICommon.General.IConvertableViewModel<CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionCommand> {
        public UpdateTransactionCommandVM(CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionCommand pModel) : base(pModel) {
            SetValues(pModel);
            // The constructor replaces Parameter with a view model built from the command's own
            // parameter, after SetValues has run. Without one, editing starts from a fresh
            // UpdateTransactionParameter.
            Parameter = new UpdateTransactionParameterVM(pModel != null ? pModel.Parameter as CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionParameter : null);
        }
        public CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionCommand Model { get; set; }
        /// <summary>
        /// Stores the command as given, null included. Unlike the result view models, no empty
        /// command is substituted.
        /// </summary>
        public void SetValues(CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionCommand pModel) {
            Model = pModel;
        }
        public CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionCommand ToDataTransferObject() {
            // The parameter is converted first and stored on the command model. The as cast
            // requires Parameter to still hold an UpdateTransactionParameterVM, and Model must be
            // non-null when this runs.
            Model.Parameter = (Parameter as UpdateTransactionParameterVM).ToDataTransferObject();
            return Model;
        }
    }
    
    public class UpdateTransactionParameterVM : TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.General.ATransactionCommandParameterVM, TSE_GUICommon.General.IConvertableViewModel<CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionParameter> {
        /// <summary>
        /// Backing field for TransactionID. The setter raises a change notification on every
        /// assignment, even when the value is the same, including the one made from SetValues
        /// during construction.
        /// </summary>
        private long mTransactionID;
        public long TransactionID {
            get { return mTransactionID; }
            set {
                mTransactionID = value;
                ThrowPropertyChangedEvent("TransactionID");
            }
        }
        /// <summary>
        /// The raw parameter goes to the base constructor first. SetValues then fills Model and
        /// TransactionID, and Caption is set last.
        /// </summary>
        public UpdateTransactionParameterVM(CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionParameter pPara) : base(pPara) {
            SetValues(pPara);
            Caption = "UpdateTransactionParameter";
        }
        /// <summary>
        /// Redeclared with new but stored in the base class's Model, so both views share one
        /// object. Reading back uses an as cast, which yields null if the base Model holds some
        /// other type.
        /// </summary>
        public new CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionParameter Model { get { return base.Model as CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionParameter; } set { base.Model = value; } }
        /// <summary>
        /// A null parameter is replaced by a new UpdateTransactionParameter, so
        /// ToDataTransferObject can write into Model without its own null check, unlike the start
        /// and finish parameter view models.
        /// </summary>
        public void SetValues(CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionParameter pModel) {
            if (pModel == null) {
                pModel = new CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionParameter();
            }
            Model = pModel;
            TransactionID = pModel.TransactionID;
        }
        /// <summary>
        /// Writes the inherited ClientID and AdditionalData, the converted ProcessData, the chosen
        /// process type and TransactionID into the same model object and returns it. The model
        /// passed to the constructor is changed in place rather than copied.
        /// </summary>
        public CytaNex.Commands.BaseCommands.Transaction.Update.UpdateTransactionParameter ToDataTransferObject() {
            Model.ClientID = ClientID;
            Model.AdditionalData = AdditionalData;
            Model.ProcessData = TSE_GUICommon.CertifiedData.Transaction.ProcessData.ProcessDataVMFactory.ToModel(ProcessData);
            // The model's current process type is passed in and read before it is overwritten, so
            // the new value can depend on the old one.
            Model.ProcessType = GetProcessTypeForModel(Model.ProcessType);
            Model.TransactionID = TransactionID;
            return Model;
        }
    }
}
namespace TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Start {
    /// <summary>
    /// Copies transaction number, log time, serial number, signature counter and signature value
    /// from a start result. Like the other result view models, it returns its stored model
    /// unchanged.
    /// </summary>
    public class StartTransactionResultVM : TSE_GUICommon.Commands.General.Response.AResultVM, TSE_GUICommon.General.IConvertableViewModel<CytaNex.Commands.BaseCommands.Transaction.Start.StartTransactionResult> {
        public long TransactionNumber { get; set; }
        public System.DateTime LogTime { get; set; }
        public string SerialNumber { get; set; }
        public long SignatureCounter { get; set; }
        public CytaNex.Helper.ByteList.ByteList SignatureValue { get; set; }
        public StartTransactionResultVM(CytaNex.Commands.BaseCommands.Transaction.Start.StartTransactionResult pModel) : base(pModel) {
            SetValues(pModel);
            Caption = "StartTransactionResult";
        }
        public CytaNex.Commands.BaseCommands.Transaction.Start.StartTransactionResult Model { get; set; }
        /// <summary>
        /// A null result is swapped for a new empty StartTransactionResult before any value is
        /// read, so every property gets that object's defaults.
        /// </summary>
        public void SetValues(CytaNex.Commands.BaseCommands.Transaction.Start.StartTransactionResult pModel) {
            if (pModel == null) {
                pModel = new CytaNex.Commands.BaseCommands.Transaction.Start.StartTransactionResult();
            }
            Model = pModel;
            TransactionNumber = pModel.TransactionNumber;
            LogTime = pModel.LogTime;
            // When the model has no serial number, SerialNumber keeps its previous value, which is
            // null for a new view model. Otherwise it gets the text from the serial number's
            // ToString.
            if (pModel.SerialNumber != null) {
                SerialNumber = pModel.SerialNumber.ToString();
            }
            SignatureCounter = pModel.SignatureCounter;
            SignatureValue = pModel.SignatureValue;
        }
        public CytaNex.Commands.BaseCommands.Transaction.Start.StartTransactionResult ToDataTransferObject() {
            return Model;
        }
    }
    
    /// <summary>
    /// Adds no field of its own to the inherited parameter fields. Unlike the update parameter view
    /// model, it keeps Model null until conversion.
    /// </summary>
    public class StartTransactionCommandParameterVM : TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.General.ATransactionCommandParameterVM, TSE_GUICommon.General.IConvertableViewModel<CytaNex.Commands.BaseCommands.Transaction.Start.TransactionStartParameter> {
        public StartTransactionCommandParameterVM(CytaNex.Commands.BaseCommands.Transaction.Start.TransactionStartParameter pModel) : base(pModel) {
            SetValues(pModel);
            Caption = "StartTransactionParameter";
        }
        public CytaNex.Commands.BaseCommands.Transaction.Start.TransactionStartParameter Model { get; set; }
        /// <summary>
        /// Stores the model as given, null included. A missing model is created only when
        /// ToDataTransferObject runs.
        /// </summary>
        public void SetValues(CytaNex.Commands.BaseCommands.Transaction.Start.TransactionStartParameter pModel) {
            Model = pModel;
        }
        public CytaNex.Commands.BaseCommands.Transaction.Start.TransactionStartParameter ToDataTransferObject() {
            // Creating the model here lets a view model built from null still produce a parameter.
            // The new object is kept in Model, so later calls write into the same instance.
            if (Model == null) {
                Model = new CytaNex.Commands.BaseCommands.Transaction.Start.TransactionStartParameter();
            }
            Model.ClientID = ClientID;
            Model.AdditionalData = AdditionalData;
            Model.ProcessData = TSE_GUICommon.CertifiedData.Transaction.ProcessData.ProcessDataVMFactory.ToModel(ProcessData);
            // The model's process type is kept until a type is selected; a selected type is
            // wrapped in a new data type object on each call.
            Model.ProcessType = GetProcessTypeForModel(Model.ProcessType);
            return Model;
        }
    }
    
    /// <summary>
    /// Wraps a TransactionStartCommand. This class never assigns Parameter itself.
    /// </summary>
    public class StartTransactionCommandVM : TSE_GUICommon.Commands.General.ACommandVM, TSE_GUICommon.General.IConvertableViewModel<CytaNex.Commands.BaseCommands.Transaction.Start.TransactionStartCommand> {
        public StartTransactionCommandVM(CytaNex.Commands.BaseCommands.Transaction.Start.TransactionStartCommand pModel) : base(pModel) {
            SetValues(pModel);
        }
        public CytaNex.Commands.BaseCommands.Transaction.Start.TransactionStartCommand Model { get; set; }
        public void SetValues(CytaNex.Commands.BaseCommands.Transaction.Start.TransactionStartCommand pModel) {
            Model = pModel;
        }
        public CytaNex.Commands.BaseCommands.Transaction.Start.TransactionStartCommand ToDataTransferObject() {
            // The as cast requires Parameter to hold a StartTransactionCommandParameterVM by the
            // time this runs, and Model must be non-null, since the converted parameter is
            // assigned onto it.
            Model.Parameter = (Parameter as StartTransactionCommandParameterVM).ToDataTransferObject();
            return Model;
        }
    }
}
namespace TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Finish {
    /// <summary>
    /// Copies the log time, signature counter and signature value from a finish result, and sets a
    /// Caption after copying.
    /// </summary>
    public class FinishTransactionResultVM : TSE_GUICommon.Commands.General.Response.AResultVM, TSE_GUICommon.General.IConvertableViewModel<CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionResult> {
        public System.DateTime LogTime { get; set; }
        public CytaNex.Helper.ByteList.ByteList SignatureValue { get; set; }
        public long SignatureCounter { get; set; }
        public FinishTransactionResultVM(CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionResult pModel) : base(pModel) {
            SetValues(pModel);
            Caption = "FinishTransactionResult";
        }
        public CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionResult Model { get; set; }
        /// <summary>
        /// A null result becomes a new empty FinishTransactionResult, so Model is never null after
        /// construction and ToDataTransferObject never returns null.
        /// </summary>
        public void SetValues(CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionResult pModel) {
            if (pModel == null) {
                pModel = new CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionResult();
            }
            Model = pModel;
            LogTime = pModel.LogTime;
            SignatureCounter = pModel.SignatureCounter;
            SignatureValue = pModel.SignatureValue;
        }
        public CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionResult ToDataTransferObject() {
            return Model;
        }
    }
    
    /// <summary>
    /// Finish parameter with its own TransactionID. Its setter raises a change notification on each
    /// assignment.
    /// </summary>
    public class FinishParameterVM : TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.General.ATransactionCommandParameterVM, TSE_GUICommon.General.IConvertableViewModel<CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionParameter> {
        private long mTransactionID;
        public long TransactionID {
            get { return mTransactionID; }
            set {
                mTransactionID = value;
                ThrowPropertyChangedEvent("TransactionID");
            }
        }
        public FinishParameterVM(CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionParameter pModel) : base(pModel) {
            SetValues(pModel);
            Caption = "FinishTransactionParameter";
        }
        public CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionParameter Model { get; set; }
        /// <summary>
        /// With a null model, TransactionID keeps its current value, which is 0 for a new view
        /// model, and Model stays null until ToDataTransferObject creates one.
        /// </summary>
        public void SetValues(CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionParameter pModel) {
            Model = pModel;
            if (pModel != null) {
                TransactionID = pModel.TransactionID;
            }
        }
        /// <summary>
        /// Sets the same fields as the other parameter view models, in a different order. Each
        /// assignment stands alone; only ProcessType reads the model's current value before
        /// replacing it.
        /// </summary>
        public CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionParameter ToDataTransferObject() {
            if (Model == null) {
                Model = new CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionParameter();
            }
            Model.TransactionID = TransactionID;
            Model.ProcessData = TSE_GUICommon.CertifiedData.Transaction.ProcessData.ProcessDataVMFactory.ToModel(ProcessData);
            Model.ProcessType = GetProcessTypeForModel(Model.ProcessType);
            Model.AdditionalData = AdditionalData;
            Model.ClientID = ClientID;
            return Model;
        }
    }
    
    /// <summary>
    /// Wraps a FinishTransactionCommand. Its parameter is taken from the inherited Parameter at
    /// conversion time.
    /// </summary>
    public class FinishTransactionCommandVM : TSE_GUICommon.Commands.General.ACommandVM, TSE_GUICommon.General.IConvertableViewModel<CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionCommand> {
        public FinishTransactionCommandVM(CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionCommand pModel) : base(pModel) {
            SetValues(pModel);
        }
        public CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionCommand Model { get; set; }
        public void SetValues(CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionCommand pModel) {
            Model = pModel;
        }
        public CytaNex.Commands.BaseCommands.Transaction.Finish.FinishTransactionCommand ToDataTransferObject() {
            // Requires Parameter to be a FinishParameterVM and Model to be non-null. The converted
            // FinishTransactionParameter replaces the command's parameter on each call.
            Model.Parameter = (Parameter as FinishParameterVM).ToDataTransferObject();
            return Model;
        }
    }
}
namespace TSE_GUICommon.Commands.BaseCommands.Service.UpdateVariants {
    /// <summary>
    /// Passes the command through: it has no parameter to convert, so ToDataTransferObject returns
    /// the stored model unchanged, null included.
    /// </summary>
    public class GetSupportedUpdateVariantsCommandVM : TSE_GUICommon.Commands.General.ACommandVM, TSE_GUICommon.General.IConvertableViewModel<CytaNex.Commands.BaseCommands.Service.UpdateVariants.GetSupportedUpdateVariantsCommand> {
        public GetSupportedUpdateVariantsCommandVM(CytaNex.Commands.BaseCommands.Service.UpdateVariants.GetSupportedUpdateVariantsCommand pCommandVM) : base(pCommandVM) {
            SetValues(pCommandVM);
        }
        public CytaNex.Commands.BaseCommands.Service.UpdateVariants.GetSupportedUpdateVariantsCommand Model { get; set; }
        public void SetValues(CytaNex.Commands.BaseCommands.Service.UpdateVariants.GetSupportedUpdateVariantsCommand pModel) {
            Model = pModel;
        }
        public CytaNex.Commands.BaseCommands.Service.UpdateVariants.GetSupportedUpdateVariantsCommand ToDataTransferObject() {
            return Model;
        }
    }
    
    /// <summary>
    /// Read-only view of a variants result. It has no Model and no conversion back to a data
    /// transfer object.
    /// </summary>
    public class GetSupportedUpdateVariantsResultVM : TSE_GUICommon.Commands.General.Response.AResultVM {
        private string mVariants;
        public string Variants {
            get { return mVariants; }
            set {
                mVariants = value;
                ThrowPropertyChangedEvent("Variants");
            }
        }
        /// <summary>
        /// Variants stays null when no result is given. Otherwise it gets the text from the
        /// result's Variants ToString, and the setter raises a change notification.
        /// </summary>
        public GetSupportedUpdateVariantsResultVM(CytaNex.Commands.BaseCommands.Service.UpdateVariants.SupportedTransactionUpdateVariantsResult pModel) : base(pModel) {
            if (pModel != null) {
                Variants = pModel.Variants.ToString();
            }
        }
    }
}
namespace TSE_GUICommon.Commands.BaseCommands.Service.Serialnumber {
    /// <summary>
    /// Passes an export-serials command through unchanged; ToDataTransferObject returns exactly the
    /// stored command.
    /// </summary>
    public class ExportSerialnumbersCommandVM : TSE_GUICommon.Commands.General.ACommandVM, TSE_GUICommon.General.IConvertableViewModel<CytaNex.Commands.BaseCommands.Service.ExportSerials.ExportSerialnumbersCommand> {
        public ExportSerialnumbersCommandVM(CytaNex.Commands.BaseCommands.Service.ExportSerials.ExportSerialnumbersCommand pCommand) : base(pCommand) {
            SetValues(pCommand);
        }
        public CytaNex.Commands.BaseCommands.Service.ExportSerials.ExportSerialnumbersCommand Model { get; set; }
        public void SetValues(CytaNex.Commands.BaseCommands.Service.ExportSerials.ExportSerialnumbersCommand pModel) {
            Model = pModel;
        }
        public CytaNex.Commands.BaseCommands.Service.ExportSerials.ExportSerialnumbersCommand ToDataTransferObject() {
            return Model;
        }
    }
    
    public class ExportSerialNumbersResultVM : TSE_GUICommon.Commands.General.Response.AResultVM {
        /// <summary>
        /// Backing field for Serials, created on first read.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<string> mSerials;
        public System.Collections.ObjectModel.ObservableCollection<string> Serials {
            // The getter creates an empty collection whenever the field is null, so Serials never
            // returns null, even after null has been assigned.
            get {
                if (mSerials == null) {
                    mSerials = new System.Collections.ObjectModel.ObservableCollection<string>();
                }
                return mSerials;
            }
            set {
                // Replacing the whole collection raises a Serials change. Adding items raises only
                // the collection's own notifications.
                mSerials = value;
                ThrowPropertyChangedEvent("Serials");
            }
        }
        public ExportSerialNumbersResultVM(CytaNex.Commands.BaseCommands.Service.ExportSerials.ExportSerialnumbersResult pModel) : base(pModel) {
            // Both the result and its serial list may be null, leaving Serials empty. Each serial
            // is added as its hexadecimal string, in the list's enumeration order, and the first
            // Add goes through the getter, which creates the collection.
            if (pModel != null && pModel.Serialnumbers != null) {
                foreach (CytaNex.Helper.ByteList.ByteList serial in pModel.Serialnumbers) {
                    Serials.Add(serial.ToHexadecimalString());
                }
            }
        }
    }
}
namespace TSE_GUICommon.Commands.BaseCommands.Service.GetMaxNumberTransactions {
    /// <summary>
    /// Only forwards the command to the base constructor; it keeps no Model and offers no
    /// conversion of its own.
    /// </summary>
    public class GetMaxNumberTransactionsCommandVM : TSE_GUICommon.Commands.General.ACommandVM {
        public GetMaxNumberTransactionsCommandVM(CytaNex.Commands.BaseCommands.Service.NumberTransactions.GetMaxNumberTransactionsCommand pCommandVM) : base(pCommandVM) { }
    }
    
    public class GetMaxNumberTransactionsResultVM : TSE_GUICommon.Commands.General.Response.AResultVM {
        public long MaxNumberTransactions { get; set; }
        public GetMaxNumberTransactionsResultVM(CytaNex.Commands.BaseCommands.Service.NumberTransactions.MaxNumberTransactionResult pModel) : base(pModel) {
            // Copies the maximum transaction count straight from the result model once; later
            // changes are not written back.
            MaxNumberTransactions = pModel.MaxNumberTransactions;
        }
    }
}
namespace TSE_GUICommon.Commands.BaseCommands.Service.GetMaxNumberClients {
    /// <summary>
    /// Passes a max-clients command through; ToDataTransferObject returns the stored command as
    /// given.
    /// </summary>
    public class GetMaxNumberClientsCommandVM : TSE_GUICommon.Commands.General.ACommandVM, TSE_GUICommon.General.IConvertableViewModel<CytaNex.Commands.BaseCommands.Service.NumberClients.GetMaxNumberClientsCommand> {
        public GetMaxNumberClientsCommandVM(CytaNex.Commands.BaseCommands.Service.NumberClients.GetMaxNumberClientsCommand pCommand) : base(pCommand) {
            SetValues(pCommand);
        }
        public CytaNex.Commands.BaseCommands.Service.NumberClients.GetMaxNumberClientsCommand Model { get; set; }
        public void SetValues(CytaNex.Commands.BaseCommands.Service.NumberClients.GetMaxNumberClientsCommand pModel) {
            Model = pModel;
        }
        public CytaNex.Commands.BaseCommands.Service.NumberClients.GetMaxNumberClientsCommand ToDataTransferObject() {
            return Model;
        }
    }
}
