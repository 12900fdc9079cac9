/*
 * Defines the enable-API command, which attaches no parameter. The copy constructor only hands the
 * source to the base constructor.
 */
using CytaNex.Commands.General;
using CytaNex.Commands.General.Result;


namespace CytaNex.Commands.AdditionalCommands.EnableAPI
{
    public class EnableAPICommand : AAdditionalCommand
    {
        public EnableAPICommand()
            :base(CommandNames.EnableAPI, "Enables the API of the TSE")
        {

        }
        public EnableAPICommand(EnableAPICommand pOther)
            : base(pOther)
        {

        }
    }
}
