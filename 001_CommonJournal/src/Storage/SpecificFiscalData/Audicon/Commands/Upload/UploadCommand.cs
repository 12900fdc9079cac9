/*
 * Defines the upload command, a POST that carries a register key and one file, and its answer.
 * Success of the answer is read from its message's error state.
 */
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General;
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General.Response.ErrorMessages;

namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.Upload
{
	/// <summary>
	/// Uploads one export file of a register, identified by its register key.
	/// </summary>
	public class UploadCommand : AAKOCommand
	{
		public UploadCommand(string pCashregisterKey, string pFile) : base(AKOCommandType.Upload, HttpMethod.Post)
		{
			AKOCashregisterKey = pCashregisterKey;
			File = pFile;
		}

		public string AKOCashregisterKey { get; }
		public string File { get; }
	}

	public class UploadResponse : AAKOResponse
	{
		/// <summary>
		/// Adds nothing to the base response; it only gives the upload answer a type of its own.
		/// </summary>
		public UploadResponse(AAKOCommand pCommand, AKOMessage pMessage) : base(pCommand, pMessage) { }
	}
}
