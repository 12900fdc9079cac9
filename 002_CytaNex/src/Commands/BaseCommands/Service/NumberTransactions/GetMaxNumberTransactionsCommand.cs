/*
 * Command that asks for the maximum number of open transactions the TSE can hold. Both
 * constructors only pass through to ABaseCommand.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.Service.NumberTransactions
{
    public class GetMaxNumberTransactionsCommand : ABaseCommand
    {
        public GetMaxNumberTransactionsCommand() : base(CommandNames.GetMaxnumberTransactions, "Gets the maximum number of open transactions that can be hold by the TSE")
        {

        }

        public GetMaxNumberTransactionsCommand(GetMaxNumberTransactionsCommand pOther) : base(pOther)
        {
        }
    }
}
