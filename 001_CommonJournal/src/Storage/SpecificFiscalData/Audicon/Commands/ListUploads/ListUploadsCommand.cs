/*
 * A GET command of the cash archive service that lists the uploads of the register named by its
 * register key.
 */
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General;

namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.ListUploads
{
	public class ListUploadsCommand : AAKOCommand
	{
		public ListUploadsCommand(string pCashregisterKey) : base(AKOCommandType.Uploads, HttpMethod.Get)
		{
			AKOCashregisterKey = pCashregisterKey;
		}

		public string AKOCashregisterKey { get; }
	}
}
