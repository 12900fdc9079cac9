/*
 * Defines the PIN change command and attaches an empty ChangePINCommandParameter, whose UserID,
 * OldValue and NewValue the caller sets. The copy constructor only passes the source to the base.
 */
using CytaNex.Commands.General;
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN
{
    public class ChangePINCommand : AAdditionalCommand
    {
        public ChangePINCommand()
            : base(CommandNames.ChangePIN, "Changes the PIN of a given user")
        {
            Parameter = new ChangePINCommandParameter();
        }
        public ChangePINCommand(ChangePINCommand pOther)
            : base(pOther)
        {

        }
    }
}
