/*
 * Defines the composed command that closes open transactions, with its parameter and result. The
 * default constructor attaches an empty parameter. The copy constructor lets ACommand copy the
 * parameter and result through the two factories, and those call the copy constructors below.
 */
using System.Collections.Generic;
using CytaNex.Commands.General;
using CytaNex.Commands.General.Para;
using CytaNex.Commands.General.Result;
using CytaNex.IF.LogMessageLink;

namespace CytaNex.Commands.ComposedCommands.CloseOpenTransactions {
    /// <summary>
    /// The parameter is set here and copied through CommandParameterFactory.
    /// </summary>
    public class CloseOpenTransactionsCommand : AComposedCommand {
        public CloseOpenTransactionsCommand() : base(CommandNames.CloseOpenTransactions, "Closes all open transactions") {
            Parameter = new CloseOpenTransactionsParameter();
        }

        public CloseOpenTransactionsCommand(CloseOpenTransactionsCommand pOther) : base(pOther) { }
    }

    public class CloseOpenTransactionsParameter : AParameter {
        public string ClientID { get; set; }

        /// <summary>
        /// A null source leaves ClientID null instead of throwing.
        /// </summary>
        public CloseOpenTransactionsParameter(CloseOpenTransactionsParameter pOther) {
            if (pOther == null) {
                return;
            }
            ClientID = pOther.ClientID;
        }

        public CloseOpenTransactionsParameter() { }
    }

    public class CloseOpenTransactionsResult : AResult {
        public CloseOpenTransactionsResult(CloseOpenTransactionsResult pOther) : base(pOther) {
            if (pOther == null) {
                return;
            }
            // The copy shares the link objects with the source. The ID list is rebuilt, so adding
            // to or removing from the copy's list leaves the source's list unchanged.
            LinkStart = pOther.LinkStart;
            LinkEnd = pOther.LinkEnd;
            ClosedTransactionIDs = pOther.ClosedTransactionIDs == null ? null : new List<long>(pOther.ClosedTransactionIDs);
        }

        public CloseOpenTransactionsResult() { }

        public LogMessageLink LinkStart { get; set; }

        public LogMessageLink LinkEnd { get; set; }

        public List<long> ClosedTransactionIDs { get; set; }
    }
}
