/*
 * Collects the input for creating a TSE test state and converts it into a StateCreationParameter
 * model. Three sub-view-models are built lazily on first read: connection settings seeded from the
 * standard connect parameters, a serial list and a list of test states. ToDataTransferObject
 * copies the selected state and the connection settings onto the model and returns that model.
 */
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using TSE_GUICommon.General;
using CytaNex.State;
using TSE_GUICommon.General.List;
using MD_TSE_GUI.VM.TSE.TestHelper.StateCreator.Parameter.StateSelection;
using MD_TSE_GUI.VM.TSE.TestHelper.StateCreator.Parameter.SerialSelection;

namespace MD_TSE_GUI.VM.TSE.TestHelper.StateCreator.Parameter {

    /// <summary>
    /// For all parameter's which are necessary to create a state of TSE
    /// </summary>
    public class StateCreationParameterVM : ABaseVM, IConvertableViewModel<StateCreationParameter> {

        #region Properties

        private ConnectCommandParameterVM mConnectCommandParameter;
        private SerialSelectionVM mSerialSelection;
        private StateSelectionVM mTSEStates;
        private string mCurrentStateDescription;

        public ConnectCommandParameterVM ConnectCommandParameter {
            get {
                if (mConnectCommandParameter == null) {
                    // The first read seeds the connection settings from the library's standard
                    // connect parameters. Assigning through the setter replaces them and raises
                    // PropertyChanged.
                    mConnectCommandParameter = new ConnectCommandParameterVM(CytaNex.Commands.ComposedCommands.Connect.ConnectionStandardParameter.StandardParameter);
                }
                return mConnectCommandParameter;
            }
            set {
                mConnectCommandParameter = value;
                ThrowPropertyChangedEvent("ConnectCommandParameter");
            }
        }


        public SerialSelectionVM SerialSelection {
            get {
                if (mSerialSelection == null) {
                    mSerialSelection = new SerialSelectionVM();
                }
                return mSerialSelection;
            }
            set {
                mSerialSelection = value;
                ThrowPropertyChangedEvent("SerialSelection");
            }
        }

        public StateSelectionVM TSEStates {
            get {
                if (mTSEStates == null) {
                    mTSEStates = new StateSelectionVM();
                }
                return mTSEStates;
            }

            set {
                mTSEStates = value;
                ThrowPropertyChangedEvent("TSEStates");
            }
        }

        #endregion

        public StateCreationParameter Model {
            get; set;
        }

        public void SetValues(StateCreationParameter pModel) {
            // This only stores the reference. A later ToDataTransferObject writes onto this same
            // instance and returns it, so the caller's object is changed in place.
            Model = pModel;
        }

        public StateCreationParameter ToDataTransferObject() {
            // With no model stored yet, a new one is created and kept, so repeated calls return
            // and update the same object.
            if (Model == null) {
                Model = new StateCreationParameter();
            }
            // StateToCreate is only overwritten when a state is selected. Example: with no
            // selection, a model passed in through SetValues keeps its earlier StateToCreate.
            if (TSEStates != null && TSEStates.SelectedItem != null) {
                Model.StateToCreate = TSEStates.SelectedItem.AsEnum;
            }
            // The connection parameter is always replaced with a fresh conversion of the current
            // connection settings.
            Model.ConnectionParameter = ConnectCommandParameter.ToDataTransferObject();

            return Model;
        }


    }
}
