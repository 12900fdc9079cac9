namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands
{
	/// <summary>
	/// Denotes possible commands
	/// </summary>
	public enum AKOCommandType
	{
		/// <summary>
		/// Uploads, as opposed to Upload, pairs with the ListUploads command.
		/// </summary>
		Register,
		Manage,
		Upload,
		Uploads,
	}
}
