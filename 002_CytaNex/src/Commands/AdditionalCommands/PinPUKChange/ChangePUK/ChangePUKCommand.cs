/*
 * Defines the PUK change command and attaches an empty ChangePUKCommandParameter, whose OldValue
 * and NewValue the caller sets. The copy constructor only passes the source to the base.
 */
using CytaNex.Commands.General;
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK
{
    public class ChangePUKCommand : AAdditionalCommand
    {
        public ChangePUKCommand()
            : base(CommandNames.ChangePUK, "Changes the PUK of the TSE")
        {
            Parameter = new ChangePUKCommandParameter();
        }
        public ChangePUKCommand(ChangePUKCommand pOther)
            : base(pOther)
        {

        }
    }
}
