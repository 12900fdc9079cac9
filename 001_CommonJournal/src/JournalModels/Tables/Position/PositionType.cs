/*
 * Numbered from zero: Item is 0 and the default, and Tip is 7.
 */
namespace Common_Journal.JournalModels.Tables.Position
{
    public enum PositionType
    {
        Item, PositionChargeDiscount, SumChargeDiscount, ReceiptCancel, InstantCancel, RowCancel, SalesClear, Tip
    }
}
