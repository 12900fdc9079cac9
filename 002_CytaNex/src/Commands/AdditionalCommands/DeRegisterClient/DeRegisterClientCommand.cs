/*
 * Pairs the deregister-client command with its parameter. The default constructor names the
 * command, gives it a description and attaches an empty DeRegisterClientParameter, whose ClientID
 * the caller sets.
 */
using CytaNex.Commands.General;
using CytaNex.Commands.General.Result;
using CytaNex.Commands.General.Para;

using System.Linq;

namespace CytaNex.Commands.AdditionalCommands.DeRegisterClient
{
    public class DeRegisterClientCommand : AAdditionalCommand
    {
        public DeRegisterClientCommand()
            :base(CommandNames.DeregisterClient, "Deletes a registered clientID from the TSE")
        {
            Parameter = new DeRegisterClientParameter();     
        }
        public DeRegisterClientCommand(DeRegisterClientCommand pOther)
            : base(pOther){ }
    }

    public class DeRegisterClientParameter : AParameter
    {
        /// <summary>
        /// Copies ClientID from the source. A null source throws.
        /// </summary>
        public DeRegisterClientParameter(DeRegisterClientParameter cast)
        {
            ClientID = cast.ClientID; 
        }
        public DeRegisterClientParameter()
        {

        }
        public string ClientID { get; set; }
    }
}
