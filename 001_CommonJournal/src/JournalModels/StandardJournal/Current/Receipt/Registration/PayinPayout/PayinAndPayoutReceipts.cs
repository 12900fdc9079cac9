/*
 * Types that tell pay-ins, loans, pay-outs and pickups apart: loan extends pay-in, and pickup
 * extends pay-out.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout
{
    public class PayinReceipt : PayinPayoutReceipt { }
    public class LoanReceipt : PayinReceipt { }


    public class PayoutReceipt : PayinPayoutReceipt { }
    public class PickupReceipt : PayoutReceipt { }
}
