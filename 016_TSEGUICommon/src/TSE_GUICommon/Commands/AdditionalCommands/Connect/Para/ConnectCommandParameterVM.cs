/*
 * Holds the editable login parameters for a TSE connect command as bindable properties, and each
 * setter raises a property-changed notification. SetValues copies a ConnectCommandParameter into
 * the properties and fills empty credentials from ConnectionStandardParameter.StandardParameter.
 * ToDataTransferObject writes the properties back into the same model instance and returns it.
 * ParameterComplete decides whether a login can be attempted. The Visibility properties let a
 * hosting view model such as QuickConnectTSEVM show or hide individual input fields.
 */
using System;
using System.Windows;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Helper.ByteList;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;
using ConnectCommandParameter = CytaNex.Commands.ComposedCommands.Connect.ConnectCommandParameter;

namespace TSE_GUICommon.Commands.AdditionalCommands.Connect.Para
{
    public class ConnectCommandParameterVM: ACommandParameterVM, IConvertableViewModel<ConnectCommandParameter>
    {
        #region Fields

        private string mClientID;
        private string mTimeAdminPIN;
        private string mAdminPIN;
        private string mTaxID;
        private string mPUK;
        /// <summary>
        /// Null until SetValues finds a serial in the model; ToDataTransferObject then maps null
        /// back to a null serial on the model.
        /// </summary>
        private ByteListVM mSerialLastKnownTSE;
        private bool mAllowNewTSE;
        /// <summary>
        /// The four Visibility fields only control which inputs are shown; they are never copied to
        /// or from the model.
        /// </summary>
        private Visibility mTimeAdminPinVisibility;
        private Visibility mPUKVisibility;
        private Visibility mClientIDVisibility;
        private Visibility mAdminPINVisibility;
        private bool mForceValidTime;
        #endregion

        #region constructor

        public ConnectCommandParameterVM(ConnectCommandParameter pModel)
            : base(pModel)
        {
            // Runs after the base constructor, so Model and the credential properties are filled
            // from the start; a null pModel yields an empty ConnectCommandParameter.
            SetValues(pModel);
        }

        #endregion

        #region Properties

        public bool ForceValidTime
        {
            get
            {
                return mForceValidTime;
            }
            set
            {
                mForceValidTime = value;
                ThrowPropertyChangedEvent("ForceValidTime");
            }
        }

        public ByteListVM SerialLastKnownTSE
        {
            get
            {
                return mSerialLastKnownTSE;
            }
            set
            {
                mSerialLastKnownTSE = value;
                ThrowPropertyChangedEvent("SerialLastKnownTSE");
            }
        }

        public bool AllowNewTSE
        {
            get
            {
                return mAllowNewTSE;
            }
            set
            {
                mAllowNewTSE = value;
                ThrowPropertyChangedEvent("AllowNewTSE");
            }
        }

        public string ClientID
        {
            get { return mClientID; }
            set
            {
                mClientID = value;
                ThrowPropertyChangedEvent("ClientID");
            }
        }

        public string TimeAdminPIN
        {
            get { return mTimeAdminPIN; }
            set
            {
                mTimeAdminPIN = value;
                ThrowPropertyChangedEvent("TimeAdminPIN");
            }
        }

        public string AdminPIN
        {
            get { return mAdminPIN; }
            set
            {
                mAdminPIN = value;
                ThrowPropertyChangedEvent("AdminPIN");
            }
        }

        public string TaxID
        {
            get { return mTaxID; }
            set
            {
                mTaxID = value;
                ThrowPropertyChangedEvent("TaxID");
            }
        }

        public string PUK
        {
            get { return mPUK; }
            set
            {
                mPUK = value;
                ThrowPropertyChangedEvent("PUK");
            }
        }

        public Visibility TimeAdminPinVisibility
        {
            get { return mTimeAdminPinVisibility; }
            set
            {
                mTimeAdminPinVisibility = value;
                ThrowPropertyChangedEvent("TimeAdminPinVisibility");
            }
        }

        public Visibility AdminPINVisibility
        {
            get { return mAdminPINVisibility; }
            set
            {
                mAdminPINVisibility = value;
                ThrowPropertyChangedEvent("AdminPINVisibility");
            }
        }

        public Visibility PUKVisibility
        {
            get { return mPUKVisibility; }
            set
            {
                mPUKVisibility = value;
                ThrowPropertyChangedEvent("PUKVisibility");
            }
        }

        public Visibility ClientIDVisibility
        {
            get { return mClientIDVisibility; }
            set
            {
                mClientIDVisibility = value;
                ThrowPropertyChangedEvent("ClientIDVisibility");
            }
        }
        #endregion

        #region Methods

        #region ACommandParameterVM Members

        public override void Clear()
        {
        }

        #endregion

        #endregion

        #region IConvertableViewModel-Implementation

        public ConnectCommandParameter Model { get; set; }

        public void SetValues(ConnectCommandParameter pModel)
        {
            // Substituting a fresh model keeps Model non-null, so the reads below and later calls
            // to ToDataTransferObject need no null checks.
            if (pModel == null)
            {
                pModel = new ConnectCommandParameter();
            }
            Model = pModel;
            ClientID = pModel.ClientID;
            PUK = pModel.PUK;
            TimeAdminPIN = pModel.TimeAdminPin;
            AdminPIN = pModel.AdminPin;
            TaxID = pModel.TaxID;

            // Standard values only fill gaps: each field below is replaced only when the model's
            // own value is null or empty, so a model ClientID of "A" survives while an empty
            // AdminPin takes the standard one.
            var stdParam = ConnectionStandardParameter.StandardParameter;
            if (stdParam == null)
            {
                // Returning here also skips copying SerialOfKnownTSE and ForceValidTime, so when
                // there is no standard parameter those two keep whatever values they already had.
                return;
            }

            if (String.IsNullOrEmpty(Model.ClientID))
            {
                ClientID = stdParam.ClientID;
            }
            if (String.IsNullOrEmpty(Model.AdminPin))
            {
                AdminPIN = stdParam.AdminPin;
            }
            if (String.IsNullOrEmpty(Model.TimeAdminPin))
            {
                TimeAdminPIN = stdParam.TimeAdminPin;
            }
            if (String.IsNullOrEmpty(Model.PUK))
            {
                PUK = stdParam.PUK;
            }
            if (String.IsNullOrEmpty(Model.TaxID))
            {
                TaxID = stdParam.TaxID;
            }
            if (pModel.SerialOfKnownTSE != null)
            {
                SerialLastKnownTSE = new ByteListVM(pModel.SerialOfKnownTSE);
            }

            ForceValidTime = Model.ForceValidTime;
        }

        /// <summary>
        /// Mutates and returns the model instance received in SetValues rather than a new object,
        /// so callers holding that model see the edited values.
        /// </summary>
        public ConnectCommandParameter ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new ConnectCommandParameter();
            }

            Model.ClientID = ClientID;

            Model.PUK = PUK;
            Model.AdminPin = AdminPIN;
            Model.TimeAdminPin = TimeAdminPIN;
            Model.TaxID = TaxID;

            // A null SerialLastKnownTSE clears any serial already on the model instead of leaving
            // the old one in place.
            if (SerialLastKnownTSE != null)
            {
                Model.SerialOfKnownTSE = SerialLastKnownTSE.ToDataTransferObject();
            }
            else
            {
                Model.SerialOfKnownTSE = null;
            }

            Model.AllowNewTSE = AllowNewTSE;
            Model.ForceValidTime = ForceValidTime;
            return Model;
        }

        #endregion

        /// <summary>
        /// Checks if the necessary parameters for login are available
        /// </summary>
        public bool ParameterComplete()
        {
            // Requires ClientID and TaxID, plus at least one of AdminPIN or PUK. For example,
            // ClientID "c", TaxID "t", AdminPIN "" and PUK "p" is complete, while the same values
            // with PUK "" are not. TimeAdminPIN is not checked. QuickConnectTSEVM uses this as the
            // CanExecute of its login command.
            return !String.IsNullOrEmpty(ClientID) && 
                   ( !String.IsNullOrEmpty(AdminPIN) || !String.IsNullOrEmpty(PUK)) &&
                    !String.IsNullOrEmpty(TaxID);
        }

        
    }
}
