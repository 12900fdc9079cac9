/*
 * Defines the command that lists open transactions. It attaches an empty
 * GetOpenTransactionsParameter carrying a ClientID, and the copy constructor only hands the source
 * to the base constructor.
 */
using CytaNex.Commands.General;
using CytaNex.Commands.General.Para;


namespace CytaNex.Commands.AdditionalCommands.GetOpenTransactions
{
    public class GetOpenTransactionsCommand : AAdditionalCommand
    {
        public GetOpenTransactionsCommand()
            :base(CommandNames.GetOpenTransactions, "Gets the open transactions the TSE is still holding in memory")
        {
            Parameter = new GetOpenTransactionsParameter(); 
        }
        public GetOpenTransactionsCommand(GetOpenTransactionsCommand pOther)
            : base(pOther){ }
    }
}
