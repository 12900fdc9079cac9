namespace Common_Journal.JournalModels.General.Export
{
	/// <summary>
	/// Denotes export intervals.
	/// </summary>
	public enum ExportInterval
	{
		/// <summary>
		/// Monthly is the default (0). All covers the whole range without interval splitting.
		/// </summary>
		Monthly,
		Yearly,
		All,
		This_day,
	}
}
