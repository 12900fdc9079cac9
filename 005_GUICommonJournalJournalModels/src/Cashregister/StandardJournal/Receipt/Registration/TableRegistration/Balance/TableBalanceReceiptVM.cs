/*
 * View model for a table-balance request receipt: after the table base has filled its fields, it
 * formats the model's balance as currency text and sets the caption. Balance and OldBalance are
 * plain auto-properties without change notification, and OldBalance is never set in this class.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Abstract;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Balance
{
    public class TableBalanceReceiptVM: ATableReceiptVM,IConvertableViewModel<TableBalanceReceipt>
    {
        public TableBalanceReceiptVM(TableBalanceReceipt pModel,StandardJournalVM pBelongsToJournal):base (pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            SetReceiptCaption(caption: "Abruf Tisch-Saldo");
        }

        public string Balance { get; set; }
        public string OldBalance { get; set; }

        public TableBalanceReceipt Model { get; set; }

        /// <summary>
        /// Swaps a null model for an empty TableBalanceReceipt so Balance can be formatted; this
        /// runs after the base constructor has already processed the same argument.
        /// </summary>
        public void SetValues(TableBalanceReceipt pModel)
        {
            if (pModel == null)
            {
                pModel = new TableBalanceReceipt();
            }
            Model = pModel;

            Balance = "Saldo: " + Model.Balance.ToString("C");
        }

        /// <summary>
        /// Creates an empty model if Model was cleared, so this method never returns null.
        /// </summary>
        public TableBalanceReceipt ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new TableBalanceReceipt();
            }
            return Model;
        }
    }
}
