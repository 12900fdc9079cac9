using System.Collections.Generic;
using CytaNex.Commands.General;
using CytaNex.Commands.General.Para;
using CytaNex.Commands.General.Result;
using CytaNex.IF.LogMessageLink;

namespace CytaNex.Commands.ComposedCommands.CloseOpenTransactions {
    /// <summary>
    /// The parameter is set here; CommandParameterFactory has no branch for it, so the copy
    /// constructor throws once it is set.
    /// </summary>
    public class CloseOpenTransactionsCommand : AComposedCommand {
        public CloseOpenTransactionsCommand() : base(CommandNames.CloseOpenTransactions, "Closes all open transactions") {
            Parameter = new CloseOpenTransactionsParameter();
        }

        public CloseOpenTransactionsCommand(CloseOpenTransactionsCommand pOther) : base(pOther) { }
    }

    public class CloseOpenTransactionsParameter : AParameter {
        public string ClientID { get; set; }
    }

    /// <summary>
    /// LinkStart and LinkEnd are log message links; ClosedTransactionIDs lists the closed
    /// transactions by number.
    /// </summary>
    public class CloseOpenTransactionsResult : AResult {
        public LogMessageLink LinkStart { get; set; }

        public LogMessageLink LinkEnd { get; set; }

        public List<long> ClosedTransactionIDs { get; set; }
    }
}
