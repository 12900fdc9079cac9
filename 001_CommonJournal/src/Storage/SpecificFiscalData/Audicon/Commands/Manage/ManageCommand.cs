/*
 * A POST command of the cash archive service, of type Manage, that carries the key of the register
 * it concerns.
 */
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General;

namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.Manage
{
	public class ManageCommand : AAKOCommand
	{
		public ManageCommand(string pCashregisterKey) : base(AKOCommandType.Manage, HttpMethod.Post)
		{
			AKOCashregisterKey = pCashregisterKey;
		}

		public string AKOCashregisterKey { get; }
	}
}
