/*
 * Transaction kinds of the current taxonomy; Beleg is 0 and so the default value.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Head
{
    public enum TransactionType
    {
        Beleg,
        AVTransfer,
        AVInfoBon,
        AVBestellung,
        AVTraining,
        AVBelegstorno,
        AVBelegabbruch,
        AVSachbezug,
        AVSonstige,
    }
}
