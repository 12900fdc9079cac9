/*
 * Connects to the owner's TSE in one of three modes, chosen by the command parameter string. Each
 * mode adjusts a copy of the standard connect parameters. The connect runs on a BackgroundWorker
 * while the owner shows its loading state. On completion the result is stored, the enable flags
 * for the connect options are recomputed, and a TSE info receipt is built. That receipt combines
 * the serial chosen in the state creator with the TSE's info, its current state and the connect
 * result. Clear drops the receipt and the info result, but keeps the connect result and the flags.
 */
using System;
using System.ComponentModel;

using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Commands.General.Result;
using CytaNex.Commands.AdditionalCommands.GetTSEInfo;
using CytaNex.State;
using CytaNex.TSE;

using TSE_GUICommon.Commands.AdditionalCommands.Connect.Result;
using TSE_GUICommon.General;
using TSE_GUICommon.SpecificTSE;
using TSE_GUICommon.Commands.AdditionalCommands.GetTSEInfo;
using TSE_GUICommon.State;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Head;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service.TSEInfo;

namespace MD_TSE_GUI.VM.TSE.TestHelper.TestConnection
{
    public class TestConnectionVM : ABaseVM
    {
        #region ConnectionResult

        /// <summary>
        /// Null until the first successful connect completes, and CreateTSEInfoReceipt hides the
        /// receipt while it is null.
        /// </summary>
        private ConnectCommandResultVM mConnectionResult;


        public ConnectCommandResultVM ConnectionResult
        {
            get 
            {
                return mConnectionResult; 
            }
            set 
            { 
                mConnectionResult = value;
                ThrowPropertyChangedEvent("ConnectionResult"); 
            }
        }
        #endregion ConnectionResult

        #region StandardEnabled
        /// <summary>
        /// This flag and the two below are reset together by DisableAllConnectParameter and then
        /// recomputed by EnableConnectParameter after each connect.
        /// </summary>
        private bool mStandardEnabled;

        public bool StandardEnabled
        {
            get
            {
                return mStandardEnabled;
            }
            set
            {
                mStandardEnabled = value;
                ThrowPropertyChangedEvent("StandardEnabled");
            }
        }
        #endregion StandardEnabled
        #region CustomEnabled
        private bool mCustomEnabled;

        public bool CustomEnabled
        {
            get
            {
                return mCustomEnabled;
            }
            set
            {
                mCustomEnabled = value;
                ThrowPropertyChangedEvent("CustomEnabled");
            }
        }
        #endregion CustomEnabled

        #region UnblockEnabled
        private bool mUnblockEnabled;

        public bool UnblockEnabled
        {
            get
            {
                return mUnblockEnabled;
            }
            set
            {
                mUnblockEnabled = value;
                ThrowPropertyChangedEvent("UnblockEnabled");
            }
        }
        #endregion UnblockEnabled

        #region TestHelperVM Owner
        private TestHelperVM Owner { get; set; }
        public TestConnectionVM(TestHelperVM pOwner)
        {
            Owner = pOwner;
            // Passing no result enables only the standard option, so a fresh instance offers just
            // that button.
            this.EnableConnectParameter(null);
        }
        #endregion TestHelperVM Owner
        #region ConnectCommand ICommand
        private RelayCommand mConnectCommand;
        public RelayCommand ConnectCommand
        {
            get
            {
                if (mConnectCommand == null)
                {
                    mConnectCommand = new RelayCommand(ConnectCommandExecute, ConnectCommandCanExecute);
                }
                return mConnectCommand;
            }
        }

        private bool ConnectCommandCanExecute(object pObj)
        {
            if (pObj == null)
            {
                return false;
            }

            // Only null or empty parameters disable the command. Any other string, such as "foo",
            // enables it and then throws NotImplementedException in the execute method.
            return !string.IsNullOrEmpty(pObj.ToString());
        }
        private void ConnectCommandExecute(object pObj)
        {
            if (pObj == null)
            {
                throw new ArgumentNullException();
            }            

            if (this.ConnectionWorker == null)
            {
                return;
            }

            // StandardParameter builds a new object on each read, so the changes below stay on
            // this connect.
            ConnectCommandParameter lPara = ConnectionStandardParameter.StandardParameter; //WICHTIG, DURCH KOPIE ALLE INFOS UEBERPRUEFEN!

            if (lPara == null)
            {
                throw new Exception("internal error");
            }

            // Every mode, including the one with wrong pins, connects with ForceValidTime set.
            lPara.ForceValidTime = true;

            // The comparisons below use the lower-cased value, so "Standard" and "STANDARD" both
            // pick the first branch.
            string lInfo = pObj.ToString();

            if (lInfo.ToLower() == "standard")
            {
                //standard
                lPara.PUK = "";

            }
            else if (lInfo.ToLower() == "custom")
            {
                //custom unblocken
                lPara.AdminPin = "54321";
                // The custom mode sets the admin pin and the time admin pin to the same fixed
                // value.
                lPara.TimeAdminPin = "54321";
                lPara.PUK = "";
            }
            else if (lInfo.ToLower() == "wrong")
            {
                //falsche Pins
                lPara.AdminPin = "11111";
                // The wrong-pin mode uses a different fixed value, so the connect is expected to
                // fail authentication. The result can then enable the custom option through
                // EnableConnectParameter.
                lPara.TimeAdminPin = "11111";
                lPara.PUK = "";
            }
            else
            {
                throw new NotImplementedException();
            }

            if (lPara == null)
            {
                throw new Exception();
            }

            ATSE lTSE = this.GetTSE();
            if (lTSE == null)
            {
                // A missing TSE throws before loading is set, so the owner is never left marked
                // busy.
                throw new Exception();
            }

            if (Owner != null)
            {
                // Loading is cleared again in ConnectionWorkerCompleted, which runs whether the
                // connect succeeds or fails.
                Owner.SetLoading(true);
            }

            // There is no IsBusy check here, and BackgroundWorker.RunWorkerAsync throws
            // InvalidOperationException if a previous connect is still running.
            ConnectionWorker.RunWorkerAsync(new ConnectionWorkerParameter(lTSE, lPara));
        }

        private ATSE GetTSE()
        {
            if (Owner == null)
            {
                return null;
            }
            return Owner.GetTSE();
        }
        #endregion ConnectCommand
        #region TSEInfoResult
        private TSEInfoResultVM mTSEInfoResult;

        public TSEInfoResultVM TSEInfoResult
        {
            get { return mTSEInfoResult; }
            set { mTSEInfoResult = value; ThrowPropertyChangedEvent("TSEInfoResult"); }
        }
        #endregion TSEInfoResult
        #region TSEInfoReceipt
        private TSEInfoReceiptVM mTSEInfoReceipt;

        public TSEInfoReceiptVM TSEInfoReceipt
        {
            get
            {
                if (mTSEInfoReceipt == null)
                {
                    mTSEInfoReceipt = new TSEInfoReceiptVM();
                    // The default receipt is hidden, so nothing shows before the first connect.
                    mTSEInfoReceipt.SetInvisible();
                }
                return mTSEInfoReceipt; 
            }

            set { mTSEInfoReceipt = value; ThrowPropertyChangedEvent("TSEInfoReceipt"); }
        }

        private void CreateTSEInfoReceipt()
        {
            ATSE lTSE = this.GetTSE();
            if (lTSE == null)
            {
                return;
            }

            // This runs from the worker's completion handler, so these TSE calls happen on the
            // thread that handles completion, not on the worker.
            TSEInfoResult lResult = lTSE.GetTSEInfo();

            this.TSEInfoResult = new TSEInfoResultVM(lResult);

            TSEState lState = lTSE.GetCurrentState();

            // Owner is non-null at this point because GetTSE returned a TSE. Reading StateCreator
            // creates that view model if it does not exist yet.
            this.TSEInfoReceipt = new TSEInfoReceiptVM()
            {
                Head = new ReceiptHeadVM()
                {
                    SerialCashregister = Owner.StateCreator.Parameter.SerialSelection.SelectedItem,
                    StartTime = DateTime.Now
                }
            };

            // When there is no connect result, the receipt just built is hidden, but TSEInfoResult
            // keeps the info just read.
            if (this.ConnectionResult == null || ConnectionResult.Model == null)
            {
                this.TSEInfoReceipt.SetInvisible();
                return;
            }

            ConnectCommandResult lConnectResult = this.ConnectionResult.Model;

            this.TSEInfoReceipt.CustomInfo = lConnectResult.CustomFields;
            this.TSEInfoReceipt.ConnectionState = ConnectionResult.Model.ConnectionState.ToString();
            // Uses the state read before the receipt was built, and passes null as the second
            // argument.
            this.TSEInfoReceipt.TSEState = new TSEStateVM(lState, null);

            this.TSEInfoReceipt.SetVisible(true);
        }

        private void EnableConnectParameter(ConnectCommandResult pResult)
        {
            // Clearing first means nothing stays enabled from the previous connect.
            DisableAllConnectParameter();

            ConnectCommandResult lResult = pResult;
            if (lResult == null)
            {
                this.StandardEnabled = true;
                return;
            }

            // Only a failed connect caused by an authentication exception with retries left
            // enables the custom option. For example, NumberRetries 2 enables custom and
            // NumberRetries 0 enables nothing. A connected result also leaves all three flags off,
            // including standard.
            if (lResult.ConnectionState == ConnectionState.NotConnected)
            {
                if (lResult.Exception is BribeLix.Helper.TSEAuthenticationException) //auch kein 'gescheites' Interface
                {
                    BribeLix.Helper.TSEAuthenticationException lAuthEx = lResult.Exception as BribeLix.Helper.TSEAuthenticationException;
                    if (lAuthEx != null && lAuthEx.NumberRetries > 0)
                    {
                        this.CustomEnabled = true;
                    }
                }
            }
        }
        private void DisableAllConnectParameter()
        {
            this.StandardEnabled = false;
            this.CustomEnabled = false;
            this.UnblockEnabled = false;
        }

        private ConnectCommandResult GetConnectionResult()
        {
            if (this.ConnectionResult != null)
            {
                return ConnectionResult.Model;
            }
            return null;
        }

        #endregion TSEInfoReceipt
        #region ConnectionWorker
        private BackgroundWorker mConnectionWorker;

        public BackgroundWorker ConnectionWorker
        {
            get
            {
                if (mConnectionWorker == null)
                {
                    mConnectionWorker = new BackgroundWorker();
                    mConnectionWorker.DoWork += ConnectionWorkerDoWork;
                    mConnectionWorker.RunWorkerCompleted += ConnectionWorkerCompleted;
                }
                return mConnectionWorker;
            }
        }

        private void ConnectionWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pE)
        {
            if (Owner != null)
            {
                Owner.SetLoading(false);
            }

            // On an error, a cancel or no result, the previous connect result, flags and receipt
            // stay as they were. A no-result case includes invalid arguments, where DoWork returns
            // without setting Result.
            if (pE == null || pE.Error != null || pE.Cancelled || pE.Result == null)
            {
                return;
            }

            ConnectCommandResult lResult = pE.Result as ConnectCommandResult;
            if (lResult == null)
            {
                return;
            }

            // The order matters. ConnectionResult must be assigned before CreateTSEInfoReceipt,
            // because the receipt reads it and is hidden when it is null.
            this.EnableConnectParameter(lResult);

            this.ConnectionResult = new ConnectCommandResultVM(lResult);

            this.CreateTSEInfoReceipt();
        }

        /// <summary>
        /// Runs off the UI thread; an exception from Connect ends up in RunWorkerCompleted as an
        /// error, which is checked there before Result is read.
        /// </summary>
        private static void ConnectionWorkerDoWork(object pSender, DoWorkEventArgs pE)
        {
            ConnectionWorkerParameter lPara = pE.Argument as ConnectionWorkerParameter;
            // Returning here leaves Result null, which the completion handler treats as no result.
            if (lPara == null || lPara.TSE == null || lPara.ConnectParameter == null)
            {
                return;
            }
            ATSE lTSE = lPara.TSE;
            ConnectCommandParameter lConnectPara = lPara.ConnectParameter;

            pE.Result = lTSE.Connect(lConnectPara);
        }

        #endregion ConnectionWorker

        /// <summary>
        /// Entfernt alle Verweise der Connect-Objekte
        /// </summary>
        public void Clear()
        {
            // Assigning null makes the next read of TSEInfoReceipt create a new hidden receipt.
            this.TSEInfoReceipt = null;
            this.TSEInfoResult = null;
        }
        #region Internal classes
        /// <summary>
        /// Objekt, dass als Argument an den ConnectionWorker uebergeben werden kann
        /// </summary>
        internal class ConnectionWorkerParameter
        {
            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="pTSE"></param>
            /// <param name="pPara"></param>
            public ConnectionWorkerParameter(ATSE pTSE, ConnectCommandParameter pPara)
            {
                // Holds both values so that they reach DoWork as a single worker argument.
                this.TSE = pTSE;
                this.ConnectParameter = pPara;
            }
            /// <summary>
            /// TSE als Data Transfer Object
            /// </summary>
            public ATSE TSE { get; set; }
            /// <summary>
            /// ParaX als Data Transfer Object
            /// </summary>
            public ConnectCommandParameter ConnectParameter { get; set; }
        }
        #endregion Internal classes 
    }    
}
