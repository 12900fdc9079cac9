/*
 * Abstract base for transaction commands, whose copy constructor also copies Result and Parameter
 * from the source.
 */
using CytaNex.Commands.General;
using System;

namespace CytaNex.Commands.BaseCommands.Transaction.General
{
    public abstract class ATransactionCommand : ABaseCommand
    {
        #region Constructor(s)
        protected ATransactionCommand(CommandNames pName, String pDesc) : base(pName,pDesc) { }
        protected ATransactionCommand(ATransactionCommand pOther) : base(pOther) {
            // These assignments run after ACommand's copy constructor, so they take effect last.
            Result = pOther.Result;
            Parameter = pOther.Parameter;
        }
        #endregion
    }
}
