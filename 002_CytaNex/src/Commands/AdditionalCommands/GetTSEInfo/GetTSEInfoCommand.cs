/*
 * Defines the TSE-info command, which attaches no parameter. The second constructor accepts any
 * ACommand for the base copy.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.AdditionalCommands.GetTSEInfo
{
    public class GetTSEInfoCommand : AAdditionalCommand
    {
        public GetTSEInfoCommand()
            :base(CommandNames.GetTSEInfo, "Gets the TSE-Info the TSE provides")
        {

        }
        public GetTSEInfoCommand(ACommand pOther) 
            :base(pOther)
        {

        }
    }
}
