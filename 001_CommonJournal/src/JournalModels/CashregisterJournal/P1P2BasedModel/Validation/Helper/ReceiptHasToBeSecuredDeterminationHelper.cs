using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Helper
{
    public static class ReceiptHasToBeSecuredDeterminationHelper
    {
        //************************************************************************

        /// <summary>
        /// Provides a method to decide, which kind of receipt requires security
        /// </summary>
        /// <param name="pType"></param>
        /// <returns></returns>
        public static bool ReceiptHasToBeSecured(P1ContentType pType, P1P2BasedRecordList pRecordList = null)
        {
            // A receipt must be secured if its type is in any listed group or if the record list
            // contains a payin/payout record, whatever the type.
            return IsAnyInvoiceType(pType) || IsAnyPayinPayoutType(pType) || IsAnyOrderingType(pType) || IsAnySecureableMiscProcessType(pType) || IsAnyPayinPayoutTypeEJALL(pRecordList) || IsCashDeclaration(pType) || IsTrainingReceipt(pType);
        }

        //************************************************************************

        public static bool IsTrainingReceipt(P1ContentType pType)
        {
            return (pType == P1ContentType.TrainingReceipt);
        }

        //************************************************************************

        public static bool IsAnyOrderingType(P1ContentType pType)
        {
            // Table operations (balance, change, merge, split) count as ordering receipts.
            return (pType == P1ContentType.TableBalanceChangedReceipt || pType == P1ContentType.TableChangeReceipt || pType == P1ContentType.TableMergeReceipt || pType == P1ContentType.TableSplitReceipt || pType == P1ContentType.TableBalanceReceipt);
        }

        //************************************************************************

        /// <summary>
        /// Provides a check, if the given type is a kind of invoiceType
        /// </summary>
        /// <param name="pType"></param>
        /// <returns></returns>
        public static bool IsAnyInvoiceType(P1ContentType pType)
        {
            return (pType == P1ContentType.TableInvoice || pType == P1ContentType.RegistrationReceipt || pType == P1ContentType.CancelReceipt);
        }

        //************************************************************************

        public static bool IsAnyPayinPayoutTypeEJALL(P1P2BasedRecordList pReceiptContent)
        {
            if (pReceiptContent == null)
            {
                return false;
            }

            return pReceiptContent.ContainsContentType(P2ContentType.PayinPayOut);
        }

        //************************************************************************

        /// <summary>
        /// Provides a method to determine, if a given type is a kind of payinPayout
        /// </summary>
        /// <param name="pType"></param>
        /// <returns></returns>
        public static bool IsAnyPayinPayoutType(P1ContentType pType)
        {
            return (pType == P1ContentType.PayinPayoutReceipt || pType == P1ContentType.PayoutReceipt);
        }

        //************************************************************************

        public static bool IsAnySecureableMiscProcessType(P1ContentType pType)
        {
            // Memory and sales clears must be secured like sales receipts.
            return (pType == P1ContentType.RamClear || pType == P1ContentType.SalesClear);
        }

        //************************************************************************

        /// <summary>
        /// Provides a method to determine, if a receipt of a given type
        /// has to be considered as a cashDeclaration
        /// </summary>
        /// <param name="pReceiptType"></param>
        /// <returns></returns>
        public static bool IsCashDeclaration(P1ContentType pReceiptType)
        {
            // Only the drawer report is treated as a cash declaration.
            return pReceiptType == P1ContentType.DrawerReport;
        }

        //************************************************************************
    }
}
