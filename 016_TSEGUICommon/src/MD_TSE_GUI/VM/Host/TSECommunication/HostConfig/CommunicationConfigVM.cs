using TSE_GUICommon.General;
using TSE_GUICommon.General.EnumSelection;
using System;
using TSE_GUICommon.SpecificTSE;
using ATSE = CytaNex.TSE.ATSE;

namespace MD_TSE_GUI.VM.Host.TSECommunication.HostConfig
{
    /// <summary>
    /// Holds the device selection and the transaction and update behavior settings for the host.
    /// </summary>
    public class CommunicationConfigVM : ABaseVM
    {
        /// <summary>
        /// Selection of timing behavior
        /// </summary>
        private EnumSelectionVM<UpdateBehavior> mUpdateBehavior;

        /// <summary>
        /// Control the LRP-Update-Behavior
        /// </summary>
        private EnumSelectionVM<TransactionNumberUsusage> mAssignTransactionNumber;

        /// <summary>
        /// Control the update delay behavior
        /// </summary>
        private EnumSelectionVM<UpdateDelay> mUpdateDelay;

        /// <summary>
        /// Selector for the TSEs
        /// </summary>
        private TSEListVM mTSESelection;

        /// <summary>
        /// Command for refreshing the TSE list
        /// </summary>
        private RelayCommand mRefreshTSEListCommand;

        /// <summary>
        /// Flag that shows if any tse was selected
        /// </summary>
        private bool mAnyTSESelected;

        /// <summary>
        /// Button to refresh the available / physically connected TSEs
        /// </summary>
        public RelayCommand RefreshTSEListCommand
        {
            get
            {
                if (mRefreshTSEListCommand == null)
                {
                    mRefreshTSEListCommand = new RelayCommand(new Action<object>(RefreshTSEListCommandExecute), new Predicate<object>(RefreshTSEListCommandCanExecute));
                }
                return mRefreshTSEListCommand;
            }
        }

        /// <summary>
        /// Execute refresh operation 
        /// </summary>
        /// <param name="obj"></param>
        private void RefreshTSEListCommandExecute(object obj)
        {
            RefreshTSEList();
        }
        
        /// <summary>
        /// Command is always available
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static bool RefreshTSEListCommandCanExecute(object obj)
        {
            return true;
        }

        /// <summary>
        /// Set true if the tse list has any items
        /// </summary>
        public bool AnyTSESelected
        {
            get
            {
                return mAnyTSESelected;
            }
            set
            {
                mAnyTSESelected = value;
                ThrowPropertyChangedEvent("AnyTSESelected");
            }
        }

        /// <summary>
        /// User-Selection of a TSE
        /// </summary>
        public TSEListVM TSESelection
        {
            get
            {
                //Try to fetch the tse list on initial acess
                if (mTSESelection == null)
                {
                    // The first read of TSESelection scans for devices and selects the first one
                    // found, so merely binding or reading this property has that effect.
                    RefreshTSEList();
                }
                return mTSESelection;
            }
            set
            {
                mTSESelection = value;
                ThrowPropertyChangedEvent("TSESelection");
            }
        }

        /// <summary>
        /// Determines how multiple transactions on the same process may behave
        /// </summary>
        public EnumSelectionVM<TransactionNumberUsusage> AssignTransactionNumber
        {
            get
            {
                if (mAssignTransactionNumber == null)
                {
                    mAssignTransactionNumber = new EnumSelectionVM<TransactionNumberUsusage>();
                    // The defaults are selected with false as the second argument, at creation
                    // only; a value assigned through the setter replaces the selection without
                    // these defaults.
                    mAssignTransactionNumber.SelectItem(TransactionNumberUsusage.LeaveTransactionOpenAsLongAsPossible, false);
                }
                return mAssignTransactionNumber;
            }
            set
            {
                mAssignTransactionNumber = value;
                ThrowPropertyChangedEvent("AssignTransactionNumber");
            }
        }

        /// <summary>
        /// Update-Control (Ticket or Table based)
        /// </summary>
        public EnumSelectionVM<UpdateBehavior> UpdateConfig
        {
            get
            {
                if (mUpdateBehavior == null)
                {
                    mUpdateBehavior = new EnumSelectionVM<UpdateBehavior>();
                    mUpdateBehavior.SelectItem(UpdateBehavior.UpdatesWithTableAccountingOnly, false);
                }
                return mUpdateBehavior;
            }
            set
            {
                mUpdateBehavior = value;
                ThrowPropertyChangedEvent("UpdateConfig");
            }
        }

        /// <summary>
        /// Allow selection of the update timing
        /// </summary>
        public EnumSelectionVM<UpdateDelay> UpdateDelaySelection
        {
            get
            {
                if (mUpdateDelay == null)
                {
                    mUpdateDelay = new EnumSelectionVM<UpdateDelay>();
                    mUpdateDelay.SelectItem(UpdateDelay.Instant, false);
                }
                return mUpdateDelay;
            }
            set
            {
                mUpdateDelay = value;
                ThrowPropertyChangedEvent("UpdateDelaySelection");
            }
        }

        /// <summary>
        /// Refresh the list of physical TSEs
        /// </summary>
        private void RefreshTSEList()
        {
            // Each refresh replaces the whole list object. Handlers attached to the old list's
            // SelectedItemChanged, such as the wrapper's, then stop firing.
            TSESelection = TSEVMFactory.GetAll();
            if (TSESelection != null && TSESelection.AnyItemsExists())
            {
                // The first device is selected automatically; when the scan finds none, the flag
                // goes false and the previous selection is lost with the old list.
                TSESelection.SelectFirstItem();
                AnyTSESelected = true;
                return;
            }
            AnyTSESelected = false;
        }

        /// <summary>
        /// Get the selected TSE
        /// </summary>
        /// <returns></returns>
        public ATSE GetSelectedTSE()
        {
            // There is no null check on TSESelection; if the scan returns null, this line throws.
            ATSEVM vm = TSESelection.SelectedItem;
            if (vm != null)
            {
                return vm.Model;
            }
            return null;
        }
    }
}
