/*
 * Wraps one closing so its JSON has a cash_point_closing root.
 */
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Helper
{
    public class CashpointClosingWrapper
    {
        public CashPointClosing cash_point_closing { get; set; }
    }
}
