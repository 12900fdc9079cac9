/*
 * View model for receipts that move table positions to another table. It formats the target table
 * as a label and collapses the position total when there are no positions. SetValues puts a new
 * empty receipt in place of null before storing it, and ToDataTransferObject does the same when
 * Model is null.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.General;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Abstract;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Transfer
{
    public class ATablePositionTransferReceiptVM : ATableReceiptVM, IConvertableViewModel<ATablePositionTransferReceipt>
    {
        private string mTargetTable;

        public ATablePositionTransferReceiptVM(ATablePositionTransferReceipt pModel,StandardJournalVM pBelongsToJournal)
                    : base(pModel,pBelongsToJournal)
        {
            SetValues(pModel);
        }

        public string TargetTable
        {
            get
            {
                // Built once on first read and then cached, e.g. target table 12 gives "->
                // Tisch#12". The setter replaces the text and raises the change notification.
                if (mTargetTable == null)
                {
                    mTargetTable = "-> Tisch#" + Model.TargetTable;
                }
                return mTargetTable;
            }
            set
            {
                mTargetTable = value;
                ThrowPropertyChangedEvent(nameof(TargetTable));
            }
        }

        public new ATablePositionTransferReceipt Model { get; set; }

        public new void SetValues(ATablePositionTransferReceipt pModel)
        {
            if (pModel == null)
            {
                pModel = new ATablePositionTransferReceipt();
            }
            Model = pModel;
            // With null or no positions, the inherited list's total sum is collapsed; otherwise
            // its visibility is left as it is.
            if (Model.Positions == null || Model.Positions.Count == 0)
            {
                Positions.TotalSumVisibility = Visibility.Collapsed;
            }
        }

        public new ATablePositionTransferReceipt ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new ATablePositionTransferReceipt();
            }
            return Model;
        }
    }
}
