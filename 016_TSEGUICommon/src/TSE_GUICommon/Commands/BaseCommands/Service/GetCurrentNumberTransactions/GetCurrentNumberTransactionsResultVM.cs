/*
 * Presents a CurrentNumberTransactionResult by copying its CurrentNumberTransactions count into a
 * reporting long property when constructed.
 */
using CytaNex.Commands.BaseCommands.Service.NumberTransactions;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.BaseCommands.Service.GetCurrentNumberTransactions
{
    public class GetCurrentNumberTransactionsResultVM : AResultVM
    {
        private long mCurrentNumberTransactions;

        public GetCurrentNumberTransactionsResultVM(CurrentNumberTransactionResult pModel) : base(pModel)
        {
            // The value is copied once here; later changes to the model are not picked up unless
            // the property is set again.
            CurrentNumberTransactions = pModel.CurrentNumberTransactions;
        }

        public long CurrentNumberTransactions
        {
            get => mCurrentNumberTransactions;
            set
            {
                mCurrentNumberTransactions = value;
                ThrowPropertyChangedEvent(nameof(CurrentNumberTransactions));
            }
        }
    }

}
