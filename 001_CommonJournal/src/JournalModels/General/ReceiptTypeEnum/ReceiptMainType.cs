namespace Common_Journal.JournalModels.General.ReceiptTypeEnum
{
	/// <summary>
	/// This enum is not part of the data exchange standard, but a helper type for every receipt analysis based on the interpreted receipt type.
	/// See following page for the received data: anwendungsregeln_kassenjournal.docx
	/// </summary>
	public enum ReceiptMainType
	{
		/// <summary>
		/// Means no matching receipt
		/// </summary>
		Unknown,

		/// <summary>
		/// Programming receipts
		/// </summary>
		Programming,

		/// <summary>
		/// All service receipts
		/// </summary>
		Service,

		/// <summary>
		/// Receipts with monetary transactions, e.g. Sale, Withdraw, Deposit, money transit
		/// </summary>
		Registration,

		/// <summary>
		/// All report receipts
		/// </summary>
		Report,
	}
}
