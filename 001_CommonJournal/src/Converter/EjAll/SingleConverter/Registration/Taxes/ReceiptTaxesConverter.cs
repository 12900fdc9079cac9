/*
 * Maps one tax record's content fields onto a RegistrationReceiptTaxRate.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration.Taxes
    {
    public static class ReceiptTaxesConverter
        {
        public static RegistrationReceiptTaxRate Convert(P1P2BasedRecord pRecord)
            {
            var result=new RegistrationReceiptTaxRate();
            
            // The record's field order is 0 tax ID, 1 net, 2 tax amount, 3 gross and 4 rate, so
            // the reads below do not follow field order. pRecord and its content must not be null.
            result.TaxID = pRecord.Content.GetContentAsInt(0);
            result.GrossAmount = pRecord.Content.GetContentAsDecimal(3);
            result.NetAmount = pRecord.Content.GetContentAsDecimal(1);
            result.TaxAmount = pRecord.Content.GetContentAsDecimal(2);
            result.Rate = pRecord.Content.GetContentAsDecimal(4);

                return result;
            }
        }
    }
