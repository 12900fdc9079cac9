/*
 * Backs the service-mode tax ID change. It holds the current tax ID, the new one the user enters
 * and a print flag, and each setter raises a property-changed notification. The command reaches
 * the persistent journal through the owner chain and asks it to create a tax-ID-changed receipt
 * for NewTaxID.
 */
using MD_TSE_GUI.VM.Host.PersistentJournal;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Service.ChangeTaxID
{
    public class ChangeTaxIDFunctionVM : ABaseVM
    {
        private string mNewTaxID;
        private bool mPrintTaxID;
        private string mCurrentTaxID;
        private RelayCommand mChangeTaxIDCommand;

        public ServiceModeVM Owner
        {
            get;
            set;
        }

        /// <summary>
        /// PrintTaxID starts true, so the print flag is on unless the user clears it.
        /// </summary>
        public ChangeTaxIDFunctionVM(ServiceModeVM pOwner)
        {
            Owner = pOwner;
            PrintTaxID = true;
        }

        public RelayCommand ChangeTaxIDCommand
        {
            get
            {
                if (mChangeTaxIDCommand == null)
                {
                    mChangeTaxIDCommand = new RelayCommand(ChangeTaxIDCommandExecute, ChangeTaxIDCommandCanExecute);
                }

                return mChangeTaxIDCommand;
            }
        }

        /// <summary>
        /// NewTaxID is passed as it stands, so it is null if the user never entered a value.
        /// </summary>
        private void ChangeTaxIDCommandExecute(object obj)
        {
            PersistentJournalVM journal = GetPersistentJournal();
            journal.CreateTaxIDChangedReceipt(NewTaxID);
        }

        /// <summary>
        /// Walks two owner levels: first the ServiceModeVM, then that object's owner, whose Journal
        /// is returned. Both owners must be set before the command runs.
        /// </summary>
        private PersistentJournalVM GetPersistentJournal()
        {
            return Owner.Owner.Journal;
        }
       
        /// <summary>
        /// Static and constant, so the command can always run, whatever its argument.
        /// </summary>
        private static bool ChangeTaxIDCommandCanExecute(object obj)
        {
            return true;
        }

        public string CurrentTaxID
        {
            get
            {
                return mCurrentTaxID;
            }
            set
            {
                mCurrentTaxID = value;
                ThrowPropertyChangedEvent("CurrentTaxID");
            }
        }

        public string NewTaxID
        {
            get
            {
                return mNewTaxID;
            }
            set
            {
                mNewTaxID = value;
                ThrowPropertyChangedEvent("NewTaxID");
            }
        }

        public bool PrintTaxID
        {
            get
            {
                return mPrintTaxID;
            }
            set
            {
                mPrintTaxID = value;
                ThrowPropertyChangedEvent("PrintTaxID");
            }
        }
    }
}
