using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General;

namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.Register
{
	/// <summary>
	/// Registers a register with its registration code; the answer carries the register key.
	/// </summary>
	public class AKORegisterCommand : AAKOCommand
	{
		public AKORegisterCommand(string pRegistrationCode) : base(AKOCommandType.Register, HttpMethod.Post)
		{
			RegistrationCode = pRegistrationCode;
		}

		public string RegistrationCode { get; }
	}
}
