/*
 * Turns a transaction's line list into a bindable list of line view models, choosing the view
 * model class from each line's runtime type. SetValues stores the model, then walks it and adds
 * one ItemLineVM per ItemLine and one TypeLineVM per TypeLine. The owning TransactionDataVM is
 * kept as a back-reference.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line
{
    using GUI_Common_Journal.Common;
    using GUI_Common_Journal.Common.ListViewModel;
    using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.ItemLine;
    using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.general;
    using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.TypeLine;
    using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line;
    using ItemLineModel = Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line.ItemLine;
    using TypeLineModel = Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line.TypeLine;

    public class TransactionLineListVM : ListVM<ATransactionLineVM>, IConvertableViewModel<TransactionLineList>
    {
        public TransactionDataVM Owner { get; set; }

        public TransactionLineListVM(TransactionLineList pModel, TransactionDataVM pOwner)
        {
            this.Owner = pOwner;
            this.SetValues(pModel);
        }


        public TransactionLineList Model { get; set; }

        public void SetValues(TransactionLineList pModel)
        {
            // A null model becomes an empty list, so the loop below runs zero times and no line
            // view models are added.
            if (pModel == null)
            {
                pModel = new TransactionLineList();
            }
            this.Model = pModel;

            // Entries of any other line type, and null entries, fail both type tests and get no
            // view model; items already in this list are not removed first.
            foreach (ATransactionLine transactionLine in this.Model)
            {
                if (transactionLine is ItemLineModel)
                {
                    ItemLineVM vm = new ItemLineVM(transactionLine as ItemLineModel);
                    this.Add(vm);
                }
                else if (transactionLine is TypeLineModel)
                {
                    TypeLineVM vm = new TypeLineVM(transactionLine as TypeLineModel);
                    this.Add(vm);
                }
            }
        }
        #region IConvertableViewModel Members
        public TransactionLineList ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
