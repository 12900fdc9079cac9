/*
 * Wraps one CashPointClosing in an object with a single cash_point_closing member.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Helper
{
    public class CashpointClosingWrapper
    {
        public CashPointClosing cash_point_closing { get; set; }
    }
}
