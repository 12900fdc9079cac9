/*
 * Two enums classify the kind of process a cash-register transaction records.
 */
namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General
{
    public enum AoProcessDataType
    {
        Unknown = 0,
        Kassenbeleg = 1,
        Bestellung = 2,
        SonstigerVorgang = 3,
        Other = 4
    }

    /// <summary>
    /// Unlike AoProcessDataType, Unknown here is 9, so an unset value reads as Beleg.
    /// </summary>
    public enum DSFinVKProcessType
    {
        Beleg = 0,
        AVTransfer = 1,
        AVBestellung = 2,
        AVTraining = 3,
        AVBelegstorno = 4,
        AVBelegabbruch = 5,
        AVSachbezug = 6,
        AVSonstige = 7,
        AVRechnung = 8,
        Unknown = 9
    }
}
