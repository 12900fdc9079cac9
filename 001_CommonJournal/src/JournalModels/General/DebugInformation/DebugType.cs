namespace Common_Journal.JournalModels.General.DebugInformation
{
	/// <summary>
	/// Debuginfos can be of different type.
	/// </summary>
	public enum DebugType
	{
		/// <summary>
		/// Custom is the default (0). New kinds belong after Performance to keep existing values
		/// stable.
		/// </summary>
		Custom,
		SoftwareInformation,
		CashregisterID,
		
		/// <summary>
		/// Performance-related debug infos.
		/// </summary>
		Performance,
	}
}
