/*
 * Wraps a CloseOpenTransactionsCommand model in the shared command view-model base and adds no
 * state or behavior of its own.
 */
using CytaNex.Commands.ComposedCommands.CloseOpenTransactions;
using CytaNex.Commands.General;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.CloseOpenTransactions
{
    public class CloseOpenTransactionsCommandVM : ACommandVM
    {
        public CloseOpenTransactionsCommandVM(CloseOpenTransactionsCommand pModel) : base(pModel)
        {
        }
    }
}
