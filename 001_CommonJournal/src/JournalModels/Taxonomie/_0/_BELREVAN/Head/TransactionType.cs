/*
 * Zwischenrechnung is 0 and the default; AndereVorgänge is 6.
 */
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head
{
    public enum TransactionType
    {
        Zwischenrechnung, Lieferschein, Rechnung, Gutschrift, Korrekturrechnung, Bestellung, AndereVorgänge
    }
}
