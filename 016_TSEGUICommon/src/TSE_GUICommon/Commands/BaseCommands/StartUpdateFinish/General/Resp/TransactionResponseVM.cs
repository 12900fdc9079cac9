/*
 * Wraps a transaction result. The base constructor fills the shared result fields. This class's
 * own Model, which hides the base one, is then set by the SetValues overload for
 * ATransactionResult that the constructor calls.
 */
using CytaNex.Commands.BaseCommands.Transaction;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.General.Resp
{
    public class TransactionResponseVM : AResultVM, IConvertableViewModel<ATransactionResult>
    {
        public TransactionResponseVM(ATransactionResult pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        public ATransactionResult Model { get; set; }

        public void SetValues(ATransactionResult pModel)
        {
            Model = pModel;
        }

        public ATransactionResult ToDataTransferObject()
        {
            return Model;
        }
    }
}
