using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General.Response.ErrorMessages;

namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General
{
	/// <summary>
	/// Base of the service's answers: the command answered and the message that came back.
	/// </summary>
	public abstract class AAKOResponse
	{
		protected AAKOResponse(AAKOCommand pCommand, AKOMessage pMessage)
		{
			Command = pCommand;
			Message = pMessage;
		}

		public AAKOCommand Command { get; }
		public AKOMessage Message { get; }

		public bool Succeeded => Message != null && Message.ErrorState == AudiconErrorState.NO_ERROR;
	}
}
