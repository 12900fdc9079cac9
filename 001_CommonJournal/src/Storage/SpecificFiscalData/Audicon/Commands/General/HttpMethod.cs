namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General
{
	/// <summary>
	/// Contains http methods.
	/// </summary>
	public enum HttpMethod
	{
		/// <summary>
		/// Post is the default (0). Only these two verbs are modelled.
		/// </summary>
		Post,
		Get,
	}
}
