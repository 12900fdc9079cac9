/*
 * Search criteria; ByReceiptNumber is 0 and so the default.
 */
namespace Common_Journal.JournalModels.General.Searcher.Para
{
	/// <summary>
	/// Enumerates searcher options.
	/// </summary>
	public enum SearchBy
	{
		ByReceiptNumber,
		ByDate,
		ByClassification,
		ByReceiptType,
		NotesExist,
		ByTableNumber,
		ByUsedTaxrate,
		/// <summary>
		/// Unknown is not the default value.
		/// </summary>
		Unknown,
		PositionText,
	}
}
