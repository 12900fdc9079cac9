/*
 * Amount kinds base_amount, extra_amount and discount, valued 0 to 2.
 */
namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.ItemAmounts
{
    public enum AmountType
    {
        base_amount = 0,
        extra_amount = 1,
        discount = 2
    }
}
