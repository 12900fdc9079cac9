/*
 * View model for a table balance change receipt. It shows the new and old balance as captioned
 * currency strings and wraps the changed positions in a list view model. The base constructor runs
 * first with the same receipt, then SetValues fills the typed Model and hiding properties, and the
 * caption and list visibility are set last.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position;
using System.ComponentModel;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Balance.Changed
{
    public class TablebalanceChangedReceiptVM:TableBalanceReceiptVM, IConvertableViewModel<TableBalanceChangedReceipt>, INotifyPropertyChanged
    {
        private ReceiptPositionListVM mChangedPositions;
        private string mBalance;
        private string mOldBalance;

        public TablebalanceChangedReceiptVM(TableBalanceChangedReceipt pModel, StandardJournalVM pBelongsToJournal)
                            :base(pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            SetReceiptCaption("Änderung Tisch-Saldo", false);
            // Runs after SetValues, so it applies on top of whatever SetInvisible did there.
            ChangedPositions.AggregatedListVisibility = System.Windows.Visibility.Visible;
        }

        public new string Balance
        {
            get { return mBalance; }
            set { mBalance = value;ThrowPropertyChangedEvent(nameof(Balance)); }
        }
        public new string OldBalance
        {
            get
            { return mOldBalance; }
            set { mOldBalance = value; ThrowPropertyChangedEvent(nameof(OldBalance)); }
        }

        public ReceiptPositionListVM ChangedPositions
        {
            get
            {
                // Built once, from the Model current at first read; later SetValues calls reuse it
                // unless the setter replaces it.
                if (mChangedPositions == null)
                {
                    mChangedPositions = new ReceiptPositionListVM(Model.ChangedPositions, this);
                   
                }
                return mChangedPositions;
            }
            set { mChangedPositions = value;ThrowPropertyChangedEvent(nameof(ChangedPositions)); }
        }

        public new TableBalanceChangedReceipt Model { get; set; }
        public new void SetValues(TableBalanceChangedReceipt pModel)
        {
            if (pModel == null)
            {
                pModel = new TableBalanceChangedReceipt();
            }
            Model = pModel;
            // The currency format follows the current culture, e.g. 12.5 under a German culture
            // gives "Saldo: 12,50 €".
            Balance = "Saldo: " + Model.Balance.ToString("C");
            OldBalance = "Alter Saldo: " + Model.OldBalance.ToString("C");
            // && binds tighter than ||, so the list is hidden when the positions are null or
            // empty. Reading ChangedPositions here creates the list view model if it doesn't exist
            // yet.
            if (Model.ChangedPositions == null || Model.ChangedPositions.Count < 1 && ChangedPositions != null)
            {
                ChangedPositions.SetInvisible();

            }
        }

        public new TableBalanceChangedReceipt ToDataTransferObject()
        {
            return Model;
        }
    }
}
