/*
 * Wraps a GetOpenTransactionsCommand in the shared command view model base; the constructor
 * forwards the command and adds nothing.
 */
using CytaNex.Commands.AdditionalCommands.GetOpenTransactions;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.GetOpenTransactions
{
    public class GetOpenTransactionsCommandVM : ACommandVM
    {
        public GetOpenTransactionsCommandVM(GetOpenTransactionsCommand pCommandVM) : base(pCommandVM)
        {
        }
    }
}
