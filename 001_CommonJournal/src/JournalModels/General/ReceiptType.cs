/*
 * Receipt kinds with explicit values 0 to 17. Unknown sits at 4 rather than last, so a new member
 * takes 18 onward to keep the existing values unchanged.
 */
namespace Common_Journal.JournalModels.General
{
    public enum ReceiptType
    {
        Invoice = 0,
        TableBalanceQuery = 1,
        AnyReport = 2,
        VoidReceipt = 3,
        Unknown = 4,
        DirectDrawerAccess = 5,
        Programming = 6,
        ClerkChange = 7,
        SalesClear = 8,
        Service = 9,
        TableBalanceChanged = 10,
        WasteReceipt = 11,
        TableMerge = 12,
        ProformaInvoice = 13,
        TableChange = 14,
        TableSplit = 15,
        PartialReceipt = 16,
        FinancialZ1 = 17
    }
}
