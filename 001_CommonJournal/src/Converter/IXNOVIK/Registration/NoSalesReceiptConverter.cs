/*
 * Produces a no-sale receipt: Convert takes no input, so each call returns a fresh
 * default-constructed NoSaleReceipt with no record data in it.
 */
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.NoSale;

namespace Common_Journal.Converter.IXNOVIK.Registration
{
    public static class NoSalesReceiptConverter
    {
        public static NoSaleReceipt Convert( )
                                                {
            NoSaleReceipt returnWert = new NoSaleReceipt();

            return returnWert;
        }
    }
}
