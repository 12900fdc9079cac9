/*
 * Defines the composed command that deregisters other clients, with its parameter and result. The
 * default constructor attaches no parameter, so Parameter stays null until set, and a copy then
 * also gets null from the factory. The copy constructor accepts any ACommand.
 */
using System.Collections.Generic;

using CytaNex.Commands.General;
using CytaNex.Commands.General.Para;
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.ComposedCommands.DeRegisterOtherClients {
    
    
    public class DeregisterOtherClientsCommand : AComposedCommand {
        
        public DeregisterOtherClientsCommand() : 
                base(CommandNames.DeregisterOtherClients, 
                "usefull in a 1:1 relation (cashregister : TSE) where no other clients are expected") {
        }
        
        public DeregisterOtherClientsCommand(ACommand pOther) : 
                base(pOther) {
        }
    }

    public class DeregisterOtherClientsParameter : AParameter {
        public string ClientID { get; set; }

        /// <summary>
        /// A null source leaves ClientID null.
        /// </summary>
        public DeregisterOtherClientsParameter(DeregisterOtherClientsParameter pOther) {
            if (pOther == null) {
                return;
            }
            ClientID = pOther.ClientID;
        }

        public DeregisterOtherClientsParameter() { }
    }

    public class DeRegisterOtherClientsResult : AResult {
        public DeRegisterOtherClientsResult(DeRegisterOtherClientsResult pOther) : base(pOther) {
            if (pOther == null) {
                return;
            }
            // The list of deregistered clients is rebuilt, so the copy's list is independent of
            // the source's; null stays null.
            ClientsDeregistered = pOther.ClientsDeregistered == null ? null : new List<string>(pOther.ClientsDeregistered);
        }

        public DeRegisterOtherClientsResult() { }

        public List<string> ClientsDeregistered { get; set; }
    }
}
