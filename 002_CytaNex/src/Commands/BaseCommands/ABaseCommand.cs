/*
 * Abstract layer over ACommand for base commands; it adds no members and only forwards both
 * constructors to ACommand.
 */
using CytaNex.Commands.General;
using System;

namespace CytaNex.Commands.BaseCommands
{
    public abstract class ABaseCommand : ACommand
    {
        #region Constructors
        protected ABaseCommand(CommandNames pName, String pDesc) : base(pName, pDesc) { }
        protected ABaseCommand(ACommand pOther) : base(pOther) { }
        #endregion
    }
}
