namespace Common_Journal.JournalModels.General
{
	/// <summary>
	/// Denotes possible export data formats
	/// </summary>
	public enum ExportDataFormat
	{
		/// <summary>
		/// CSV is first, so it is the default format when none is chosen.
		/// </summary>
		CSV,
		Xml,
		Json,
		Binary,
	}
}
