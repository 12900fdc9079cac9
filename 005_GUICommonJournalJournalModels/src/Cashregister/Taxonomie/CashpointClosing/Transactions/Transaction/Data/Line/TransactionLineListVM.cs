/*
 * Turns a transaction's line list model into a list of line view models, one per recognised line,
 * and picks the view model class by the line's runtime type. The owning TransactionDataVM is
 * stored before SetValues runs, and TransactionDataVM.Lines passes itself here.
 * ToDataTransferObject hands back the stored list model.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.general;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.ItemLine;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.TypeLine;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line
{
    public class TransactionLineListVM : ListVM<ATransactionLineVM>,
        IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.TransactionLineList>
    {

        public TransactionDataVM Owner { get; set; }

        public TransactionLineListVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.TransactionLineList pModel, TransactionDataVM pOwner)
        {
            this.Owner = pOwner;
            this.SetValues(pModel);
        }

        public TransactionLineList Model { get; set; }

        public void SetValues(TransactionLineList pModel)
        {
            // A null list becomes an empty TransactionLineList, so the loop below runs zero times
            // and Model stays usable.
            if (pModel == null) { pModel = new TransactionLineList(); }
            this.Model = pModel;

            // Lines that are neither ItemLine nor TypeLine, including null entries, get no view
            // model, so this list can hold fewer items than Model. ItemLine is tested first.
            foreach (var line in this.Model)
            {
                if (line is Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.ItemLine)
                {
                    var itemVM = new ItemLineVM(line as Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.ItemLine);
                    this.Add(itemVM);
                }
                else if (line is Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.TypeLine)
                {
                    var typeVM = new TypeLineVM(line as Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.TypeLine);
                    this.Add(typeVM);
                }
            }
        }

        public TransactionLineList ToDataTransferObject()
        {
            return this.Model;
        }
    }
}
