/*
 * Defines a separate response type for list-uploads that adds nothing to AAKOResponse.
 */
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General;
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General.Response.ErrorMessages;

namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.ListUploads
{
    public class ListUploadsResponse : AAKOResponse
    {
        /// <summary>
        /// Passes both arguments unchanged to the base constructor.
        /// </summary>
        public ListUploadsResponse(AAKOCommand pCommand, AKOMessage pMessage) : base(pCommand, pMessage) { }
    }
}
