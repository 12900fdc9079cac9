/*
 * Kinds of Insika debug entries: general fields, VAT values for groups 1 to 6, and requests and
 * responses in plain and TLV form.
 */
namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug
{
	/// <summary>
	/// Denotes debuging information types.
	/// </summary>
	public enum InsikaDebugInfoType
	{
		Other,
		PositionHash,
		OperatorID,
		Vat1Turnover,
		Vat1NegativeTurnover,
		Vat1Vat,
		Vat1Rate,
		Vat2Turnover,
		Vat2NegativeTurnover,
		Vat2Vat,
		Vat2Rate,
		/// <summary>
		/// Vat6 down to Vat3 run in reverse order, so no value follows from its group number.
		/// </summary>
		Vat6Rate,
		Vat6Vat,
		Vat6NegativeTurnover,
		Vat6Turnover,
		Vat5Rate,
		Vat5Vat,
		Vat5NegativeTurnover,
		Vat5Turnover,
		Vat4Rate,
		Vat4Vat,
		Vat4NegativeTurnover,
		Vat4Turnover,
		Vat3Rate,
		Vat3Vat,
		Vat3NegativeTurnover,
		Vat3Turnover,
		Agency,
		Currency,
		Date,
		DeliveryReceipt,
		ExclusiveTax,
		Positions,
		PlainRequest,
		PlainResponse,
		TimInformation,
		RequestTLV,
		ResponseTLV,
	}
}
