/*
 * Converts a table-invoice record group into a TableInvoice, or into a ProformaInvoice when the
 * group's header record is classified as a proforma invoice. Positions, payment and taxes are
 * taken from InvoiceConverter's result for the same group and header. A following pass over the
 * content records fills the table and invoice numbers from each matching record's first field.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;

namespace Common_Journal.Converter.IXNOVIK.Registration.Table
{
    public static class TableInvoiceConverter
    {
        public static TableInvoice Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
                                           ReceiptHeader pHeader)
        {
            TableInvoice returnWert = new TableInvoice();

            // The object is replaced before anything is assigned to it, so the proforma variant
            // receives all the same fields; the assignment compiles only because ProformaInvoice
            // is a TableInvoice.
            if (IsProformaInvoice(pHeaderContentPair.Key))
            {
                returnWert = new ProformaInvoice();
            }

            var directReceipt = InvoiceConverter.Convert(pHeaderContentPair, false, pHeader);

            returnWert.Positions = directReceipt.Positions;
            returnWert.ReceiptPayment = directReceipt.ReceiptPayment;
            returnWert.Taxes = directReceipt.Taxes;

            foreach (P1P2BasedRecord currentRecord in pHeaderContentPair.Value)
            {
                if (currentRecord != null)
                {
                    if (currentRecord.Classification != null)
                    {
                        if (currentRecord.Content != null)
                        {
                            // If several records carry the same content type, the last one in the
                            // group wins.
                            switch (currentRecord.Classification.ContentType)
                            {
                                case P2ContentType.TableNumber:
                                    returnWert.TableNumber = currentRecord.Content.GetContentAsLong(0);
                                    break;
                                case P2ContentType.InvoiceNumber:
                                    returnWert.InvoiceNumber = currentRecord.Content.GetContentAsLong(0);
                                    break;
                            }
                        }
                    }
                }
            }

            return returnWert;
        }

        /// <summary>
        /// Returns true only when the key exists, has a classification and has the record type
        /// ProformaInvoice; any missing piece counts as a regular table invoice.
        /// </summary>
        private static bool IsProformaInvoice(P1P2BasedRecord pKey)
        {
            if (pKey == null)
            {
                return false;
            }

            if (pKey.Classification == null)
            {
                return false;
            }

            if (pKey.Classification.RecordType != P1ContentType.ProformaInvoice)
            {
                return false;
            }

            return true;
        }
    }
}
