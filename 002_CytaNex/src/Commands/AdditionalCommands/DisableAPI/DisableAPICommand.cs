/*
 * Defines the disable-API command, which attaches no parameter. The copy constructor only hands
 * the source to the base constructor.
 */
using CytaNex.Commands.General;
using CytaNex.Commands.General.Result;


namespace CytaNex.Commands.AdditionalCommands.DisableAPI
{
    public class DisableAPICommand : AAdditionalCommand
    {
        public DisableAPICommand()
            :base(CommandNames.DisableAPI, "Disables the API of the TSE")
        {

        }
        public DisableAPICommand(DisableAPICommand pOther)
            : base(pOther)
        {

        }
    }
}
