/*
 * Bon types for DSFinVK data: Beleg is 0, and the eight AV-prefixed members follow as 1 through 8.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General
{
    public enum BonTypEnum
    {
        Beleg,
        AVRechnung,
        AVTransfer,
        AVBestellung,
        AVTraining,
        AVBelegStorno,
        AVBelegabbruch,
        AVSachbezug,
        AVSonstige
    }
}
