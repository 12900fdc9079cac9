/*
 * Holds a single CashPointClosing under the member name cash_point_closing.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.Helper
{
	public class CashpointClosingWrapper
	{
		public CashPointClosing cash_point_closing { get; set; }
	}
}
