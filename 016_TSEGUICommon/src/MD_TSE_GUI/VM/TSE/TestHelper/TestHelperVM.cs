/*
 * Hosts the test tools for one TSE view model. It lazily creates a connection tester and a state
 * creator, each of which gets this instance as its owner. Both call back into it through GetTSE,
 * to reach the owner's TSE model, and through SetLoading, to toggle the whole helper. SetLoading
 * disables the view model and shows the busy indicator, or does the reverse.
 */
using System.Windows;
using TSE_GUICommon.General;

using TSE_GUICommon.SpecificTSE;
using CytaNex.TSE;

namespace MD_TSE_GUI.VM.TSE.TestHelper
{
    public class TestHelperVM : ABaseVM
    {
        private System.Windows.Visibility mBusyStateVisibility;
        public System.Windows.Visibility BusyStateVisibility
        {
            get { return mBusyStateVisibility; }
            set { mBusyStateVisibility = value; ThrowPropertyChangedEvent("BusyStateVisibility"); }
        }
        #region Owner ATSEVM
        private ATSEVM Owner { get; set; }
        public TestHelperVM(ATSEVM pOwner)
        {
            Owner = pOwner;
            // Starts in the idle state: the view model is enabled and the busy indicator is
            // collapsed.
            this.SetLoading(false);
        }

        #endregion ATSEVM

        #region TestConnectionVM
        private TestHelper.TestConnection.TestConnectionVM mTestConnection;

        public TestHelper.TestConnection.TestConnectionVM TestConnection
        {
            get 
            {
                if (mTestConnection == null)
                {
                    // The state creator sets this property to null after each state change, so
                    // this getter builds a new tester afterwards.
                    mTestConnection = new TestConnection.TestConnectionVM(this);
                }
                return mTestConnection; 
            }
            set 
            { 
                mTestConnection = value; 
                ThrowPropertyChangedEvent("TestConnection"); 
            }
        }
        #endregion TestConnectionVM
        #region StateCreatorVM

        private StateCreator.StateCreatorVM mStateCreator;

        public StateCreator.StateCreatorVM StateCreator
        {
            get 
            {
                if (mStateCreator == null)
                {
                    mStateCreator = new StateCreator.StateCreatorVM(this);
                }
                return mStateCreator; 
            }
            set 
            { 
                mStateCreator = value; 
                ThrowPropertyChangedEvent("StateCreator"); 
            }
        }
        #endregion StateCreatorVM


        public void SetLoading(bool pIsLoading)
        {
            // One flag drives both values, so the view model is disabled exactly while the busy
            // indicator is visible.
            this.IsEnabled = !pIsLoading;
            BusyStateVisibility = pIsLoading ? Visibility.Visible : Visibility.Collapsed;
        }

        public ATSE GetTSE()
        {
            if (Owner != null)
            {
                // A null owner yields null, and both child view models check for that before using
                // the TSE.
                return Owner.Model;
            }
            return null;
        }
    }
}
