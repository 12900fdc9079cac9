/*
 * Command that asks for the current number of open transactions. Both constructors only pass
 * through to ABaseCommand.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.Service.NumberTransactions
{
    public class GetCurrentNumberTransactionsCommand : ABaseCommand
    {
        public GetCurrentNumberTransactionsCommand() : base(CommandNames.GetCurrentNumberTransactions, "Gets the current number of open Transactions")
        {
            
        }

        public GetCurrentNumberTransactionsCommand(GetCurrentNumberTransactionsCommand pOther) : base(pOther)
        {
        }
    }
}
