/*
 * Holds the registration-mode screen state: the selected mode (Normal, Training or Void) and the
 * lazily built sub-models for table accounting, direct transactions, drawer state changes and
 * miscellaneous functions. Changing the mode through the selection created here runs
 * ModeChangedHandler, which switches the sub-models on and off. Table accounting and drawer state
 * changes receive this object as their owner, while direct transactions and misc functions receive
 * the host. Reset clears table accounting and the direct transaction, but not the mode or the
 * other sub-models.
 */
using System;
using TSE_GUICommon.General;
using TSE_GUICommon.General.EnumSelection;
using TSE_GUICommon.General.List;
using MD_TSE_GUI.VM.Host.CRFunctions.MiscFunctions;
using MD_TSE_GUI.VM.Host.CRFunctions.Registration.DirectRegistration;
using MD_TSE_GUI.VM.Host.CRFunctions.Registration.DrawerState;
using MD_TSE_GUI.VM.Host.CRFunctions.Registration.Tables;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Registration
{
    public class RegistrationModeVM : ABaseVM
    {
        #region Members
        
        /// <summary>
        /// Each child field stays null until its property is first read; the getter then creates
        /// it, so a setter assigned null makes the next read build a fresh instance.
        /// </summary>
        private MD_TSE_GUI.VM.Host.CRFunctions.Registration.Tables.TableListVM mTables;
        private MD_TSE_GUI.VM.Host.CRFunctions.Registration.DirectRegistration.DirectTransactionVM mDirectTransaction;
        private MD_TSE_GUI.VM.Host.CRFunctions.MiscFunctions.MiscFunctionsVM mMiscFunctions;
        private MD_TSE_GUI.VM.Host.CRFunctions.Registration.DrawerState.DirectDrawerStateChangesVM mDirectDrawerStateChanges;
        private MD_TSE_GUI.VM.Host.CRFunctions.Registration.Tables.TableAccountingVM mTableAccounting;
        /// <summary>
        /// Only an instance created by the getter is subscribed to ModeChangedHandler; an instance
        /// assigned through the setter gets no subscription here, so mode changes on it enable or
        /// disable nothing.
        /// </summary>
        private TSE_GUICommon.General.EnumSelection.EnumSelectionVM<RegistrationModeMode> mRegistrationModeMode;

        #endregion

        #region Properties

        public HostVM Owner { get; set; }

        public RegistrationModeVM(HostVM pOwner)
        {
            Owner = pOwner;
        }

        public TSE_GUICommon.General.EnumSelection.EnumSelectionVM<RegistrationModeMode>
            RegistrationModeMode
        {
            get
            {
                if (mRegistrationModeMode == null)
                {
                    // The initial Normal selection is assigned before the handler is attached, so
                    // it does not trigger the handler; all sub-models keep their default enabled
                    // state until the user picks a mode.
                    mRegistrationModeMode = new EnumSelectionVM<RegistrationModeMode>
                    {SelectedItem = MD_TSE_GUI.VM.Host.CRFunctions.Registration.RegistrationModeMode.Normal};
                    mRegistrationModeMode.SelectedItemChanged += ModeChangedHandler;
                }
                return mRegistrationModeMode;
            }
            set
            {
                mRegistrationModeMode = value;
                ThrowPropertyChangedEvent("RegistrationModeMode");
            }
        }

        /// <summary>
        /// Re-enables all three dependent sub-models first and then disables by mode, so switching
        /// from Void back to Normal or Training turns them on again.
        /// </summary>
        private void ModeChangedHandler(object pSender, ListVM<VM.Host.CRFunctions.Registration.RegistrationModeMode>.SelectedItemChangedEventArgs pArgs)
        {
            DirectTransaction.IsEnabled = true;
            TableAccounting.IsEnabled = true;
            DirectDrawerStateChanges.IsEnabled = true;
            
            switch (RegistrationModeMode.GetEnum())
            {
                // Void leaves only direct transactions usable; table accounting and drawer state
                // changes are switched off.
                case MD_TSE_GUI.VM.Host.CRFunctions.Registration.RegistrationModeMode.Void:
                    DirectDrawerStateChanges.IsEnabled = false;
                    TableAccounting.IsEnabled = false;
                    break;
                case MD_TSE_GUI.VM.Host.CRFunctions.Registration.RegistrationModeMode.Normal:
                case MD_TSE_GUI.VM.Host.CRFunctions.Registration.RegistrationModeMode.Training:
                    break;
                // Any enum value not listed above throws, so a new mode value must be added to
                // this switch before it can be selected.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public MD_TSE_GUI.VM.Host.CRFunctions.Registration.Tables.TableAccountingVM TableAccounting
        {
            get
            {
                if (mTableAccounting == null)
                {
                    // Passes this object as owner so the table accounting can read the current
                    // mode back through its Owner.
                    mTableAccounting = new TableAccountingVM(this);
                }
                return mTableAccounting;
            }
            set
            {
                mTableAccounting = value;
                ThrowPropertyChangedEvent("TableAccounting");
            }

        }
        
        public MiscFunctionsVM MiscFunctions
        {
            get
            {
                if (mMiscFunctions == null)
                {
                    // Built with the host rather than this object as owner.
                    mMiscFunctions = new MiscFunctionsVM(Owner);
                }
                return mMiscFunctions;
            }
            set
            {
                mMiscFunctions = value;
                ThrowPropertyChangedEvent("MiscFunctions");
            }
        }

        public MD_TSE_GUI.VM.Host.CRFunctions.Registration.DirectRegistration.DirectTransactionVM DirectTransaction
        {
            get
            {
                if (mDirectTransaction == null)
                {
                    mDirectTransaction = new DirectTransactionVM(Owner);
                }
                return mDirectTransaction;
            }
            set
            {
                mDirectTransaction = value;
                ThrowPropertyChangedEvent("DirectTransaction");
            }
        }

        public DirectDrawerStateChangesVM DirectDrawerStateChanges
        {
            get
            {
                if (mDirectDrawerStateChanges == null)
                {
                    mDirectDrawerStateChanges = new DirectDrawerStateChangesVM(this);
                }
                return mDirectDrawerStateChanges;
            }
            set
            {
                mDirectDrawerStateChanges = value;
                ThrowPropertyChangedEvent("DirectDrawerStateChanges");
            }
        }

        #endregion

        public void Reset()
        {
            // Misc functions and drawer state changes keep their state across a reset.
            TableAccounting.Reset();
            DirectTransaction.Reset();
        }
    }
}
