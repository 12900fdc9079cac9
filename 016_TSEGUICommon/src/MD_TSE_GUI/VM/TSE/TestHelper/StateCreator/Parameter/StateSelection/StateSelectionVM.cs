/*
 * Builds a list of every TSETestStateEnum value, each wrapped in a view-model with a fixed English
 * description, and selects the first entry. StateSelectionVM fills the list once in its
 * constructor. Each TSEStateVM stores its enum value and computes its description at construction,
 * so the text shown for an entry matches the value it was created with. StateCreationParameterVM
 * reads the selected entry's enum when it builds its model.
 */
using CytaNex.State;
using System;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;

namespace MD_TSE_GUI.VM.TSE.TestHelper.StateCreator.Parameter.StateSelection {

    /// <summary>
    /// for all state's
    /// </summary>
    public class StateSelectionVM : ListVM<TSEStateVM> {

        public StateSelectionVM() {
            Init();
        }

        private void Init() {
            // Enum.GetValues returns the values ordered by their underlying numbers. Each value is
            // turned into its name and parsed back, so the list holds one entry per value, in
            // numeric order.
            foreach (object item in Enum.GetValues(typeof(TSETestStateEnum))) {
              TSETestStateEnum data = (TSETestStateEnum)Enum.Parse(typeof(TSETestStateEnum), item.ToString());
              TSEStateVM state = new TSEStateVM(data);
              Add(state);
            }
            // The entry with the lowest underlying value ends up selected by default.
            SelectFirstItem();
        }
    }

    /// <summary>
    /// For a state of a TSE which is planned to creation
    /// </summary>
    public class TSEStateVM : ABaseVM {

        private string mDescription;
        private TSETestStateEnum mAsEnum;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="pEnum"></param>
        public TSEStateVM(TSETestStateEnum pEnum) {
            // AsEnum must be set before GetDescription runs, because the switch reads it.
            // Reversing the two lines would describe the default enum value.
            AsEnum = pEnum;
            Description = GetDescription();
        }

        public string Description {
            get {
                // If the description is set to null, the getter falls back to "No description" and
                // stores that text.
                if (mDescription == null) {
                    mDescription = "No description";
                }
                return mDescription;
            }
            set {
                mDescription = value;
                ThrowPropertyChangedEvent("Description");
            }
        }

        public TSETestStateEnum AsEnum {
            get {
                return mAsEnum;
            }
            // The setter raises no PropertyChanged and does not recompute Description. Changing
            // AsEnum after construction leaves the old description in place.
            set {
                mAsEnum = value;
            }
        }

        private string GetDescription() {
            string retval = "No description";
            // An enum value with no matching case keeps the initial "No description" text.
            // Example: FactoryNew returns "A factory new TSE".
            switch (AsEnum) {
                
                case TSETestStateEnum.FactoryNew:
                    retval = "A factory new TSE";
                    break;
                case TSETestStateEnum.InitializedStandard:
                    retval = "An initialized TSE, setup with Standard-Credentials; No transactions made";
                    break;
                case TSETestStateEnum.InitializedCustomCredentials:
                    retval = "An initialized TSE, setup with Custom-Credentials; No transactions made";
                    break;
                case TSETestStateEnum.OpenTransactionsExists:
                    retval = "An initialized TSE, setup with Standard-Credentials; Some open transactions exists";
                    break;
                case TSETestStateEnum.ClosedTransactionsExists:
                    retval = "An initialized TSE, setup with Standard-Credentials; Some closed transactions exists";
                    break;
                case TSETestStateEnum.OtherClientOnly:
                    retval = "An initialized TSE, setup with Standard-Credentials; cashregister was setup by another client, so current client is not registered in TSE.";
                    break;
                case TSETestStateEnum.MultipleOtherClients:
                    retval = "An initialized TSE, setup with Standard-Credentials; cashregister was setup by another client and was used by many clients, so current client is not registered in TSE but many other clients are";
                    break;
                case TSETestStateEnum.MultipleClientsOpenTransactions:
                    retval = "An initialized TSE, setup with Standard-Credentials; cashregister was setup by another client and was used by many clients, so current client is not registered in TSE but many other clients are. These open clients has left open transactions on TSE";
                    break;
                case TSETestStateEnum.UserSpaceAlmostFull:
                    retval = "An initialized TSE, setup with Standard-Credentials; Tse user-space is almost full";
                    break;
                case TSETestStateEnum.InitializedStandardOtherClient:
                    retval = "An initialized TSE, setup with Standard-Credentials from another client";
                    break;
                case TSETestStateEnum.UserSpaceFull:
                    retval = "An initialized TSE, setup with Standard-Credentials. The UserSpace of the SD-Card-Mode-Range is almost full";
                    break;
                case TSETestStateEnum.TSEDeactivated:
                    retval = "TSE was used for a few transactions with one client initialize with standard-credentials. Now it is deactivated";
                    break;
                case TSETestStateEnum.AdminPinBlocked:
                    retval = "An initialized TSE, setup with Standard-Credentials. The admin could not be logged in several time, so the access has been blocked";
                    break;
                case TSETestStateEnum.TimeAdminPinBlocked:
                    retval = "An initialized TSE, setup with Standard-Credentials. The time-admin could not be logged in several time, so the access has been blocked";
                    break;
                case TSETestStateEnum.PartlyInitialized:
                    retval = "not a full initialized TSE";
                    break;
                
                case TSETestStateEnum.AdminPinBlockedCustomCredentials:
                    retval = "an initialize TSE, but admin-pin was blocked. TSE is using a custom PUK";
                    break;
                
                case TSETestStateEnum.OversizedLogMessage:
                    retval = "an initialize TSE, an oversized logMessage is created";
                    break;
                
                case TSETestStateEnum.HighSignatureCounter:
                    retval = "creates a highSignature-counter. Note: Maybe its a good idea just to prepare ONE TSE with that. It is a bit wasting for the TSE";
                    break;
                
                case TSETestStateEnum.TimeAdminPINsetAnotherValue:
                    retval = "Creates a TSE with standard-credentials, but another timeAdminPIN";
                    break;
                
                case TSETestStateEnum.OtherClientWithCustomCredentials:
                    retval = "Creates a TSE with custom-credentials from another client";
                    break;
                
                case TSETestStateEnum.AdminPinBlockedOtherClient:
                    retval = "Blocks the adminPIN. The current cashregister is not registered as client";
                    break;
                
                case TSETestStateEnum.AdminPINAndPUKBlocked:
                    retval = "Creates a TSE where the PUK is blocked";
                    break;
                
                case TSETestStateEnum.CustomCredentialsAdminPINAndPUKAlmostBlocked:
                    retval = "Creates a TSE where the AdminPIN and PUK is almost blocked (Custom credentials)";
                    break;

            }
            return retval;
        }

    }
}
