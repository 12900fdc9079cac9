/*
 * Builds a table invoice from the invoice converter's positions, payment and taxes, then adds the
 * table and invoice numbers from the content records. The header record decides the result type: a
 * ProformaInvoice record type yields a ProformaInvoice, and any other type yields a plain
 * TableInvoice.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Registration.Table
{
    public static class TableInvoiceConverter
    {
        public static TableInvoice Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReceiptHeader pHeader)
        {
            //Proforma detection
            TableInvoice ret = new TableInvoice();
            // The default TableInvoice is replaced, not changed, so callers can tell a proforma by
            // the runtime type of the result.
            if (IsProformaInvoice(pHeaderContentPair.Key))
            {
                ret = new ProformaInvoice();
            }

            // Only these three parts of the converted invoice are copied; anything else it sets is
            // dropped.
            var invoice = InvoiceConverter.Convert(pHeaderContentPair, false, pHeader);
            ret.Positions = invoice.Positions;
            ret.ReceiptPayment = invoice.ReceiptPayment;
            ret.Taxes = invoice.Taxes;

            // The content list is enumerated without a null guard, so it must be present. Both
            // numbers are read from field 0, and a later record of the same type overwrites an
            // earlier one.
            foreach (P1P2BasedRecord record in pHeaderContentPair.Value)
            {
                if (record != null && record.Classification != null && record.Content != null)
                {
                    switch (record.Classification.ContentType)
                    {
                        case P2ContentType.TableNumber:
                            ret.TableNumber = record.Content.GetContentAsLong(0);
                            break;
                        case P2ContentType.InvoiceNumber:
                            ret.InvoiceNumber = record.Content.GetContentAsLong(0);
                            break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// A null key or null classification counts as not proforma.
        /// </summary>
        static bool IsProformaInvoice(P1P2BasedRecord pKey)
        {
            return pKey != null
                && pKey.Classification != null
                && pKey.Classification.RecordType == P1ContentType.ProformaInvoice;
        }
    }
}
