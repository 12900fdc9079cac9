namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General
{
	/// <summary>
	/// Base of the commands sent to the cash archive online service: which command it is and
	/// the http method it is sent with.
	/// </summary>
	public abstract class AAKOCommand
	{
		protected AAKOCommand(AKOCommandType pCommandType, HttpMethod pMethod)
		{
			CommandType = pCommandType;
			Method = pMethod;
		}

		public AKOCommandType CommandType { get; }
		public HttpMethod Method { get; }
	}
}
