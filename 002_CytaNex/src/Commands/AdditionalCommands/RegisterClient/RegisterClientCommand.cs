/*
 * Groups the register-client command with its parameter and result. The command attaches an empty
 * RegisterClientParameter carrying the ClientID, and RegisterClientResult adds nothing to AResult.
 * Per the command's description, the TSE self test checks that the client is registered, so this
 * registration precedes RunSelfTest for that ClientID.
 */
using CytaNex.Commands.General;
using CytaNex.Commands.General.Result;
using CytaNex.Commands.General.Para;


namespace CytaNex.Commands.AdditionalCommands.RegisterClient
{
    public class RegisterClientCommand : AAdditionalCommand
    {
        public RegisterClientCommand()
            : base(CommandNames.RegisterClient, "Registers a client-ID on the TSE. The TSE will check within the selftest, if the client is registered. otherwise the selftest will fail")
        {
            Parameter = new RegisterClientParameter();
        }
        public RegisterClientCommand(RegisterClientCommand pOther)
            : base(pOther)
        {

        }
    }

    public class RegisterClientParameter : AParameter
    {
        /// <summary>
        /// Lets a caller build the parameter with its ClientID in one step.
        /// </summary>
        public RegisterClientParameter(string pClientID)
        {
            ClientID = pClientID;
        }
        public RegisterClientParameter()
        {

        }
        /// <summary>
        /// Hands the source to AParameter's constructor, then copies ClientID. A null source
        /// throws.
        /// </summary>
        public RegisterClientParameter(RegisterClientParameter pPara)
            : base(pPara)
        {
            ClientID = pPara.ClientID;
        }

        public string ClientID { get; set; }
    }

    public class RegisterClientResult : AResult
    {
        public RegisterClientResult(RegisterClientResult registerClientResult)
            : base(registerClientResult)
        {

        }
        public RegisterClientResult()
        {

        }
    }
}
