namespace Common_Journal.JournalModels.General.Security
{
	/// <summary>
	/// Defines possibles types of SecurityEnvironments.
	/// </summary>
	public enum SecurityType 
	{
		/// <summary>
		/// Technical security instruction in OSCI format
		/// </summary>
		TIM,

		/// <summary>
		/// Other security (e.g. USB insika module)
		/// </summary>
		Other,

		/// <summary>
		/// BsiTSE is declared last, so TIM (0) is the default security environment.
		/// </summary>
		BsiTSE,
	}
}
