/*
 * Provides a clerk-change command for the host. The command object is created lazily on first
 * access. It is enabled only while Owner.IsIdle() returns true, and running it calls
 * Owner.DoClerkChange with the fixed arguments 1 and 2. Owner must be set, because both delegates
 * use it without a null check.
 */
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.MiscFunctions
{
    public class MiscFunctionsVM : ABaseVM
    {
        private RelayCommand mClerkChangeCommand;

        public HostVM Owner { get; set; }

        public MiscFunctionsVM(HostVM hostVM)
        {
            Owner = hostVM;
        }

        public RelayCommand ClerkChangeCommand
        {
            get
            {
                if (this.mClerkChangeCommand == null)
                {
                    this.mClerkChangeCommand = new RelayCommand(ClerkChangeCommandExecute, ClerkChangeCommandCanExecute);
                }
                return this.mClerkChangeCommand;
            }
        }

        private void ClerkChangeCommandExecute(object obj)
        {
            Owner.DoClerkChange(1, 2);
        }

        private bool ClerkChangeCommandCanExecute(object obj)
        {
            return Owner.IsIdle();
        }
    }
}
