/*
 * Beleg is 0 and the default; AVSonstige is 8.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.Head
{
    public enum TransactionType
    {
        Beleg, AVTransfer, AVInfoBon, AVBestellung, AVTraining, AVBelegstorno, AVBelegabbruch, AVSachbezug, AVSonstige
    }
}
