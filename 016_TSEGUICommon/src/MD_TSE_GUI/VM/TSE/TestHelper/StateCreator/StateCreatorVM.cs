/*
 * Changes the owner's TSE into a state described by user-entered parameters, and runs that work on
 * a BackgroundWorker so the UI stays responsive. The command converts Parameter into a transfer
 * object, attaches the owner's TSE, sets the owner to loading, clears its test connection, then
 * starts the worker. The worker calls TestHelperTSEStateCreator.CreateState and stores either its
 * TSEInfoResult or the thrown exception as the worker result. On completion an exception is shown
 * in a message box, and any other result replaces Result. After that the owner leaves loading and
 * drops its test connection, so the next read builds a fresh one.
 */
using System;
using System.ComponentModel;
using System.Windows;

using CytaNex.State;
using CytaNex.Commands.AdditionalCommands.GetTSEInfo;

using TSE_GUICommon.General;
using TSE_GUICommon.Commands.AdditionalCommands.GetTSEInfo;

using MD_TSE_GUI.VM.TSE.TestHelper.StateCreator.Parameter;

namespace MD_TSE_GUI.VM.TSE.TestHelper.StateCreator
{
    public class StateCreatorVM : ABaseVM
    {
        #region Owner
        /// <summary>
        /// Set only by the constructor and may be null. Every use below checks it first, and a null
        /// owner makes the command do nothing.
        /// </summary>
        private TestHelperVM Owner { get; set; }

        public StateCreatorVM(TestHelperVM pOwner)
        {
            Owner = pOwner;
        }
        #endregion Owner
        #region Parameter

        private StateCreationParameterVM mParameter;

        public StateCreationParameterVM Parameter
        {
            get 
            {
                if (mParameter == null)
                {
                    mParameter = new StateCreationParameterVM();
                }
                return mParameter;
            }

            set { mParameter = value; ThrowPropertyChangedEvent("Parameter"); }
        }
        #endregion Parameter

        #region Result

        private TSEInfoResultVM mResult;

        public TSEInfoResultVM Result
        {
            get
            {
                if (mResult == null)
                {
                    // Until the first completed run replaces it, the getter returns a hidden
                    // placeholder that wraps no result.
                    mResult = new TSEInfoResultVM(null);
                    mResult.SetInvisible();
                }
                return mResult;
            }

            set { mResult = value; ThrowPropertyChangedEvent("Result"); }
        }
        #endregion Result

        #region static Methods
        private static TSEInfoResult ChangeState(StateCreationParameter pPara)
        {
            return TestHelperTSEStateCreator.CreateState(pPara);
        }
        #endregion static Methods
        #region CreateStateCommand
        private RelayCommand mCreateStateCommand;

        public RelayCommand CreateStateCommand
        {
            get
            {
                if (mCreateStateCommand == null)
                {
                    mCreateStateCommand = new RelayCommand(CreateStateCommandExecute, CreateStateCommandCanExecute);
                }
                return mCreateStateCommand;
            }
        }

        private void CreateStateCommandExecute(object pObj)
        {
            // With no owner there is no TSE to change and nowhere to show loading, so the command
            // exits before any side effect.
            if (Owner == null || this.Parameter == null)
            {
                return;
            }

            StateCreationParameter lPara = this.Parameter.ToDataTransferObject();
            // A null transfer object stops the command before loading is set, so the UI is not
            // left in the busy state.
            if (lPara == null)
            {
                return;
            }

            Owner.SetLoading(true);

            if (Owner.TestConnection != null)
            {
                // Clears the previous connect's receipt and TSE info so stale data is not shown
                // while the state is being changed.
                Owner.TestConnection.Clear();
            }

            lPara.TSE = Owner.GetTSE(); //erst ganz am Ende BeforeAuthenticate bzw. AfterAuthenticate am Objekt ernennen!

            // A click while the worker is still running is skipped here instead of letting
            // RunWorkerAsync throw.
            if (this.StateChanger != null && !this.StateChanger.IsBusy)
            {
                this.StateChanger.RunWorkerAsync(lPara);
            }
        }
        private bool CreateStateCommandCanExecute(object pObj)
        {
            return true;
        }
        #endregion CreateStateCommand
        #region StateChanger
        private BackgroundWorker mStateChanger;

        public BackgroundWorker StateChanger
        {
            get
            {
                if (mStateChanger == null)
                {
                    mStateChanger = new BackgroundWorker();
                    mStateChanger.DoWork += StateChangerDoWork;
                    mStateChanger.RunWorkerCompleted += StateChangerCompleted;
                }
                return mStateChanger;
            }
        }

        private void StateChangerDoWork(object pSender, DoWorkEventArgs pE)
        {
            if (pE == null)
            {
                throw new ArgumentNullException();
            }

            if (pE.Argument == null)
            {
                throw new ArgumentException();
            }

            // The as cast gives null for an argument of another type, and that null is passed on
            // to CreateState.
            StateCreationParameter lPara = pE.Argument as StateCreationParameter;

            try
            {
                pE.Result = ChangeState(lPara);
            }
            catch (Exception ex)
            {
                // Storing the exception as the result, instead of letting it escape, delivers it
                // in Result rather than Error. This is why the completion handler tests Result for
                // an Exception.
                pE.Result = ex;
            }
        }
        private void StateChangerCompleted(object pSender, RunWorkerCompletedEventArgs pE)
        {
            if (pE != null)
            {
                if (pE.Result is Exception)
                {
                    MessageBox.Show((pE.Result as Exception).Message);
                }
                else
                {
                    // The as cast gives null when Result is not a TSEInfoResult, so the new view
                    // model then wraps no result.
                    Result = new TSEInfoResultVM(pE.Result as TSEInfoResult); 
                }
            }
            if (Owner != null)
            {
                this.Owner.SetLoading(false);
                // The next read of the owner's TestConnection property creates a new
                // TestConnectionVM, whose constructor again enables only the standard option.
                this.Owner.TestConnection = null; //Nach dem Changing wird eine neue TestConnection benoetigt
            }
        }
        #endregion StateChanger
    } 
}
