/*
 * View model base for receipts that move table positions to another table; it keeps the model
 * typed as ATablePositionTransferReceipt and builds the target-table label from it. SetValues
 * collapses the position total when there are no positions, and ToDataTransferObject substitutes
 * an empty model for a missing one. Subclass constructors run their own SetValues after this
 * class's constructor has finished.
 */
using System.Windows;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Transfer
{
    public class ATablePositionTransferReceiptVM : ATableReceiptVM , IConvertableViewModel<ATablePositionTransferReceipt>
    {
        /// <summary>
        /// Cached label text, where null means it hasn't been built yet.
        /// </summary>
        private string mTargetTable;
        public ATablePositionTransferReceiptVM(ATablePositionTransferReceipt pModel, StandardJournalVM pBelongsToJournal):base (pModel, pBelongsToJournal)
        {
            SetValues(pModel);
        }

        #region Properties
        /// <summary>
        /// Built from Model on first read; for example, target table 5 gives "-&gt; Tisch#5". Later
        /// changes to the model don't refresh it unless the setter is used.
        /// </summary>
        public string TargetTable
        {
            get
            {
                if (mTargetTable == null)
                {
                    mTargetTable = "-> Tisch#" + Model.TargetTable.ToString();
                }
                return mTargetTable;
            }
            set
            {
                mTargetTable = value;
                ThrowPropertyChangedEvent("TargetTable");
            }
        }

        public ATablePositionTransferReceipt Model { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// A null argument becomes an empty model so the check below and the TargetTable getter can
        /// read Model.
        /// </summary>
        public void SetValues(ATablePositionTransferReceipt pModel)
        {
            if (pModel == null)
            {
                pModel = new ATablePositionTransferReceipt();
            }
            Model = pModel;

            // With no positions there is nothing to sum, so the total line is collapsed.
            if (Model.Positions == null || Model.Positions.Count == 0)
            {
                Positions.TotalSumVisibility = Visibility.Collapsed;
            }
            
        }

        public ATablePositionTransferReceipt ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new ATablePositionTransferReceipt();
            }
            return Model;
        }
        #endregion
    }
}
