/*
 * Wraps a TypeLine with no children of its own, and the business case comes from the base class.
 * Like ItemLineVM, it stores the line twice: the base constructor sets the base Model, then this
 * SetValues sets the hiding Model typed as TypeLine.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.general;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.TypeLine
{
public class TypeLineVM : ATransactionLineVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.TypeLine>
{
    #region model

    public TypeLineVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.TypeLine pTypeLine) : base(pTypeLine)
    {
        SetValues(pTypeLine);
    }

    #endregion model

    public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.TypeLine Model { get; set; }

    public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.TypeLine pModel)
    {
        // Only this Model gets the substitute for null. The base Model, set earlier, keeps the
        // original argument.
        if (pModel == null)
            pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.TypeLine();
        Model = pModel;
    }

    public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.TypeLine ToDataTransferObject()
    {
        return Model;
    }
}
}
