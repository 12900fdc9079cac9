/*
 * Transaction kinds of 0.BELREVAN; none share a name with the current TransactionType.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head
{
    public enum TransactionType
    {
        Zwischenrechnung,
        Lieferschein,
        Rechnung,
        Gutschrift,
        Korrekturrechnung,
        Bestellung,
        AndereVorgänge,
    }
}
