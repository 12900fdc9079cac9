/*
 * View model for a receipt that records a changed table balance: it formats the new and old
 * balance as currency text and exposes the changed positions as a lazily built list view model.
 * The base chain runs first, filling the table number, part and base balance text. Then this
 * class's SetValues runs, and then the caption is set and the aggregated list is made visible. Its
 * own Model property hides the inherited ones, so the model typed as TableBalanceChangedReceipt
 * lives here while the base levels hold their own references.
 */
using System.Windows;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Balance;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Balance.Changed
{
    public class TablebalanceChangedReceiptVM : TableBalanceReceiptVM, IConvertableViewModel<TableBalanceChangedReceipt>
    {
        #region Properties

        private ReceiptPositionListVM mChangedPositions;

        private string mBalance;
        private string mOldBalance;
        /// <summary>
        /// Hides the base Balance with a version that raises change notification, so code reading
        /// through a TableBalanceReceiptVM reference gets the base text instead.
        /// </summary>
        public new string Balance
        {
            get { return mBalance; }
            set { mBalance = value;  ThrowPropertyChangedEvent("Balance"); }
        }
        public new string OldBalance
        {
            get { return mOldBalance; }
            set { mOldBalance = value;  ThrowPropertyChangedEvent("OldBalance"); }
        }

        
        /// <summary>
        /// Built on first read from Model.ChangedPositions with this receipt as owner, then cached;
        /// assigning a list replaces the cache and notifies.
        /// </summary>
        public ReceiptPositionListVM ChangedPositions
        {
            get
            {
                if (mChangedPositions == null)
                {
                    mChangedPositions = new ReceiptPositionListVM(Model.ChangedPositions,this);
                }
                return mChangedPositions;
            }
            set { mChangedPositions = value; ThrowPropertyChangedEvent("ChangedPositions"); }
        }

        public new TableBalanceChangedReceipt Model { get; set; }

        #endregion

        #region Methods

        public TablebalanceChangedReceiptVM(TableBalanceChangedReceipt pModel, StandardJournalVM pBelongsToJournal):base (pModel,pBelongsToJournal)
        {
            SetValues(pModel);
            SetReceiptCaption(caption: "Änderung Tisch-Saldo");
            ChangedPositions.AggregatedListVisibility = Visibility.Visible;
        }


        /// <summary>
        /// A null model is replaced by an empty one so the formatting below can read it. Model must
        /// be assigned before ChangedPositions is touched, because the lazy getter reads Model.
        /// </summary>
        public void SetValues(TableBalanceChangedReceipt pModel)
        {
            if (pModel == null)
            {
                pModel = new TableBalanceChangedReceipt();
            }
            Model = pModel;

            // "C" formats with the current culture; for example, 12.5 under de-DE gives "Saldo:
            // 12,50 €".
            Balance = "Saldo: " + Model.Balance.ToString("C");
            OldBalance = "Alter Saldo: " + Model.OldBalance.ToString("C");

            // Hides the list when the model has no position collection or an empty one; reading
            // ChangedPositions here builds the cached list if it doesn't exist yet.
            if(Model.ChangedPositions == null || (Model.ChangedPositions.Count < 1 && ChangedPositions != null))
            {
                ChangedPositions.SetInvisible();
            }
        }

        public TableBalanceChangedReceipt ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
