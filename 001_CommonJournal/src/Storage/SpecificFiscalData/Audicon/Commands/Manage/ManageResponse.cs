/*
 * Defines a separate response type for the manage command that adds nothing to AAKOResponse.
 */
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General;
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General.Response.ErrorMessages;

namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.Manage
{
    public class ManageResponse : AAKOResponse
    {
        /// <summary>
        /// Forwards the command and message unchanged to the base.
        /// </summary>
        public ManageResponse(AAKOCommand pCommand, AKOMessage pMessage) : base(pCommand, pMessage) { }
    }
}
