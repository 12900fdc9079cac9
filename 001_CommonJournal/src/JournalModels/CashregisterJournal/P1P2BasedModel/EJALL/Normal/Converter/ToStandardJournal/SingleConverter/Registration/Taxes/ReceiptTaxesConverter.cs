/*
 * Builds one receipt tax-rate entry from a journal record's content fields. Content index 0 holds
 * the tax ID, 1 the net, 2 the tax, 3 the gross amount and 4 the rate.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Taxes
{

    public static class ReceiptTaxesConverter
    {
        public static RegistrationReceiptTaxRate Convert(P1P2BasedRecord pRecord)
        {
            // The fields are read in the order the object initializer lists them, so a malformed
            // field raises before the tax entry is returned.
            Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.RegistrationReceiptTaxRate lTax = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.RegistrationReceiptTaxRate()
            {
                TaxID = pRecord.Content.GetContentAsInt(0),
                GrossAmount = pRecord.Content.GetContentAsDecimal(3),
                NetAmount = pRecord.Content.GetContentAsDecimal(1),
                TaxAmount = pRecord.Content.GetContentAsDecimal(2),
                Rate = pRecord.Content.GetContentAsDecimal(4)
            };
            return lTax;
        }
    }
}
