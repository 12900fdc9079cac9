/*
 * View model for a table balance query receipt. SetValues stores the receipt, putting a new empty
 * one in place of null, and formats its balance as a currency string prefixed with "Saldo: ". The
 * constructor sets the caption after SetValues, and ToDataTransferObject also never returns null.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Abstract;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Balance
{
    public class TableBalanceReceiptVM : ATableReceiptVM, IConvertableViewModel<TableBalanceReceipt>
    {
        /// <summary>
        /// Plain auto-properties with no change notification; a derived class hides them with
        /// notifying versions.
        /// </summary>
        public string Balance { get; set; }
        public string OldBalance { get; set; }

        public TableBalanceReceiptVM(TableBalanceReceipt pModel, StandardJournalVM pBelongsToJournal)
                    : base(pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            SetReceiptCaption("Abruf Tisch-Saldo", false);
        }

        public new TableBalanceReceipt Model { get; set; }
        public new void SetValues(TableBalanceReceipt pModel)
        {
            if (pModel == null)
            {
                pModel = new TableBalanceReceipt();
            }
            Model = pModel;
            Balance = "Saldo: " + Model.Balance.ToString("C");

        }

        public new TableBalanceReceipt ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new TableBalanceReceipt();
            }
            return Model;       
        }
    }
}
