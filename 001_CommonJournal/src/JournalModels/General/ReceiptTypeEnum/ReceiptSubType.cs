/*
 * Declares an internal class with no members in the receipt type namespace.
 */
namespace Common_Journal.JournalModels.General.ReceiptTypeEnum
{
    class ReceiptSubType
    {
    }
}
