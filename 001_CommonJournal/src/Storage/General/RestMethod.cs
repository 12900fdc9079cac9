namespace Common_Journal.Storage.General
{
	/// <summary>
	/// Contains rest methods.
	/// </summary>
	public enum RestMethod
	{
		/// <summary>
		/// This duplicates HttpMethod, with Post as the default (0).
		/// </summary>
		Post,
		Get,
	}
}
