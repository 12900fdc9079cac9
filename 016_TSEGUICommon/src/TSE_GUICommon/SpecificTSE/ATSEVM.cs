/*
 * Abstract base view model that wraps an ATSE device model. Its getters create child view models
 * on first access: state, command history, open transactions, export, user list, client list, text
 * verification, firmware update and the command list. Each child receives this object as its
 * owner, and a setter can swap in a replacement while raising a change notification. SetValues
 * stores the model and derives the caption and the unknown-version banner from it. RunCommand
 * converts a command view model to its model, runs it on the device model, stores the result on
 * the command and converts it back.
 */
using System;
using System.Windows;
using CytaNex.Commands;
using CytaNex.Commands.BaseCommands.Service.ExportSerials;
using CytaNex.Commands.General;
using CytaNex.Helper.ByteList;
using CytaNex.State;
using CytaNex.TSE;
using BribeLix;
using TSE_GUICommon.ClientList;
using TSE_GUICommon.Commands;
using TSE_GUICommon.Commands.CommandHistory;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.Export;
using TSE_GUICommon.FirmwareUpdate;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;
using TSE_GUICommon.OpenTransactions;
using TSE_GUICommon.SpecificTSE.Swissbit;
using TSE_GUICommon.State;
using TSE_GUICommon.TextVerification;
using TSE_GUICommon.UserAuth;

namespace TSE_GUICommon.SpecificTSE
{
    public abstract class ATSEVM : ABaseVM, IConvertableViewModel<ATSE>
    {
        protected ATSEVM(ATSE pModel)
        {
            SetValues(pModel);
        }

        #region Properties

        private TSEStateVM mState;
        public TSEStateVM State
        {
            get
            {
                #region No state yet

                // TSEStateVM(this) calls Refresh, which reads Model.GetCurrentState(); for
                // example, with Model still null that call throws, and the catch installs an
                // ownerless state that is made invisible instead.
                if (mState == null)
                {
                    try
                    {
                        mState = new TSEStateVM(this);
                    }
                    catch (Exception)
                    {
                        // The cast picks the owner-taking constructor, since a bare null would
                        // also match the TSEState overload.
                        mState = new TSEStateVM((ATSEVM)null);
                        mState.SetInvisible();
                    }
                }

                #endregion

                return mState;
            }
            set
            {
                mState = value;
                ThrowPropertyChangedEvent("State");
            }
        }

        private CommandListVM mCommands;

        private CommandHistoryVM mCommandHistory;
        public CommandHistoryVM CommandHistory
        {
            get
            {
                // Stays null until a model is present; once one is, the history is built from
                // Model.CommandHistory and kept even if the model is later replaced.
                if (mCommandHistory == null
                    && Model != null)
                {
                    mCommandHistory = new CommandHistoryVM(Model.CommandHistory, this);
                }
                return mCommandHistory;
            }
            set
            {
                mCommandHistory = value;
                ThrowPropertyChangedEvent("CommandHistory");
            }
        }

        private CommandListVM mAdditionalCommands;

        private OpenTransactionsVM mOpenTransactions;
        public OpenTransactionsVM OpenTransactions
        {
            get
            {
                if (mOpenTransactions == null)
                {
                    // Assigned through the property rather than the field, so creating it also
                    // raises PropertyChanged, unlike most of the other lazy getters here.
                    this.OpenTransactions = new OpenTransactionsVM(this);
                }
                return mOpenTransactions;
            }

            set
            {
                mOpenTransactions = value;
                ThrowPropertyChangedEvent("OpenTransactions");
            }
        }

        private ExportVM mExport;
        public ExportVM Export
        {
            get
            {
                if (mExport == null)
                {
                    mExport = new ExportVM(this);
                }
                return mExport;
            }

            set
            {
                mExport = value;
                ThrowPropertyChangedEvent("Export");
            }
        }

        private TSEUserListVM mTSEUserList;
        public TSEUserListVM TSEUserList
        {
            get 
            {
                if (mTSEUserList == null)
                {
                    mTSEUserList = new TSEUserListVM(this);
                }
                return mTSEUserList;
            }
            set
            {
                mTSEUserList = value;
                ThrowPropertyChangedEvent("TSEUserList");
            }
        }

        private ClientListVM mClientList;

        public ClientListVM ClientList
        {
            get
            {
                if (mClientList == null)
                {
                    mClientList = new ClientListVM(this);
                }
                return mClientList;
            }
            set { mClientList = value; ThrowPropertyChangedEvent("ClientList"); }
        }

        private VerificationTextConverterVM mVerificationTextConverter;
        public VerificationTextConverterVM VerificationTextConverter
        {
            get
            {
                if (mVerificationTextConverter == null)
                {
                    mVerificationTextConverter = new VerificationTextConverterVM(this);
                }

                return mVerificationTextConverter;
            }
            set
            {
                mVerificationTextConverter = value;
                ThrowPropertyChangedEvent("VerificationTextConverter");
            }
        }

        private TSEFirmwareUpdateVM mTSEFirmwareUpdate;
        public TSEFirmwareUpdateVM TSEFirmwareUpdate
        {
            get
            {
                if (mTSEFirmwareUpdate == null)
                {
                    mTSEFirmwareUpdate = new TSEFirmwareUpdateVM(this);
                }

                return mTSEFirmwareUpdate;
            }
            set
            {
                mTSEFirmwareUpdate = value;
                ThrowPropertyChangedEvent("TSEFirmwareUpdate");
            }
        }

        

        private bool mKnownVersion;
        private Visibility mUnknownVersionVisibility;

        /// <summary>
        /// Set only by SetValues with a non-null model; before that it keeps the Visibility
        /// default, which is Visible.
        /// </summary>
        public Visibility UnknownVersionVisibility
        {
            get
            {
                return mUnknownVersionVisibility;
            }
            set
            {
                mUnknownVersionVisibility = value;
                ThrowPropertyChangedEvent("UnknownVersionVisibility");
            }
        }

        #endregion

        #region Model

        public ATSE Model { get; set; }

		/// <summary>
		/// A null model clears Model but leaves Caption and the banner as they were; child view
		/// models that are already cached are not rebuilt for the new model.
		/// </summary>
		public void SetValues(ATSE pModel)
		{
			this.Model = pModel;

            if (Model != null)
            {
                Caption = Model.ToString();

                bool knownVersion = Model.IsKnownVersion();
                this.UnknownVersionVisibility = knownVersion ? Visibility.Collapsed : Visibility.Visible;
            }
		}

	    public ATSE ToDataTransferObject()
	    {
	        return Model;
	    }

	    #endregion

	    public override string ToString()
	    {
	        if (Model != null)
	        {
	            return Model.ToString();
	        }
	        // An empty caption when no model is attached.
	        return "";
	    }

        #region Commands

        private CommandListPerCommandTypeListVM mCommandList;
        public CommandListPerCommandTypeListVM CommandList
        {
            get
            {
                if (mCommandList == null)
                {
                    // Built once from every command that TSECommandFactory.GetAll returns, with
                    // this object as owner.
                    CommandList = new CommandListPerCommandTypeListVM(TSECommandFactory.GetAll(), this);
                }
                return mCommandList;
            }
            set
            {
                mCommandList = value;
                ThrowPropertyChangedEvent("CommandList");
            }
        }

        #region GetCommands

        public CommandListVM GetAllCommands()
        {
            CommandListVM result = null;

            // Null only if CommandList was explicitly set to null, since the getter otherwise
            // creates it.
            if (CommandList != null)
            {
                result = CommandList.GetAll();
            }

            return result;
        }

        #endregion

        #region Run command

        public ACommandVM RunCommand(ACommandVM pCommand)
        {
            // Round trip: command view model to model, run it, then model back to view model; if
            // no device model is attached, the inner overload returns null and that null is passed
            // on to ToVM.
            ACommand command = CommandVMFactory.ToModel(pCommand);

            return CommandVMFactory.ToVM(RunCommand(command));
        }

        public ACommand RunCommand(ACommand pCommand)
        {
            #region Sanity

            // A null command throws, but a missing device model only yields null, so callers must
            // handle both outcomes.
            if (pCommand == null)
            {
                throw new ArgumentNullException("pCommand");
            }

            if (this.Model == null)
            {
                return null;
            }

            #endregion

            // The result is written onto the caller's own command object, which is then returned,
            // so the argument itself is changed.
            pCommand.Result = this.Model.RunCommand(pCommand);

            return pCommand;
        }

        #endregion

        #endregion
    }
}
