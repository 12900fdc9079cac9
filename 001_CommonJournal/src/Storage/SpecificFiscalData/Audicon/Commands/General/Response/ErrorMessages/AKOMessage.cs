namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General.Response.ErrorMessages
{
	/// <summary>
	/// Error state and text of an answer of the cash archive online service.
	/// </summary>
	public class AKOMessage
	{
		public AudiconErrorState ErrorState { get; set; }
		public string Text { get; set; }
	}
}
