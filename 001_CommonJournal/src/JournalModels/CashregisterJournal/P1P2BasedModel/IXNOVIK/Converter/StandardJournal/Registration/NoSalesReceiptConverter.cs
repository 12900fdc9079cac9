/*
 * Produces a new, empty NoSaleReceipt; it reads no input, so no source record data reaches the
 * result.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.NoSale;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Registration
{
    public static class NoSalesReceiptConverter
    {
        public static NoSaleReceipt Convert()
        {
            return new NoSaleReceipt();
        }
    }
}
