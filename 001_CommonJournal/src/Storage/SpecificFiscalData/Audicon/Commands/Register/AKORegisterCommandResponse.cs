/*
 * Defines the register command's response, which extends AAKOResponse with a cash register key.
 */
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General;
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General.Response.ErrorMessages;

namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.Register
{
    public class AKORegisterCommandResponse : AAKOResponse
    {
        public AKORegisterCommandResponse(AAKOCommand pCommand, AKOMessage pMessage) : base(pCommand, pMessage) { }

        #region properties

        /// <summary>
        /// Stays null after construction, because the constructor does not set it, so a caller must
        /// assign it.
        /// </summary>
        public string AKOCashregisterKey { get; set; }

        #endregion
    }
}
