/*
 * Its one member, cash, is 0 and therefore the type's default.
 */
namespace Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Payment
{
    public enum PaymentTypeEnum
    {
        cash
    }
}
