namespace Common_Journal.JournalModels.SecurityData.Insika.DebugInfo
{
	/// <summary>
	/// Contains possible log types.
	/// </summary>
	public enum InsikaType
	{
		/// <summary>
		/// Report is the default (0) log type.
		/// </summary>
		Report,
		Transaction,
	}
}
