/*
 * Builds a table invoice from a header record and its sub-records. It first runs the
 * direct-registration receipt conversion on the same pair, then adds the table number. When that
 * conversion reports any payment the result is a TableInvoice; otherwise it is a ProformaInvoice,
 * which is returned through the TableInvoice type. Positions, taxes and payment are then taken
 * over from the base conversion.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration.Table
    {
    public static class TableInvoiceConverter
        {
        /// <summary>
        /// pSinglePayment is passed as false to the base conversion, so its payment handling is the
        /// one used for table invoices.
        /// </summary>
        public static TableInvoice Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
            {
            var result = new TableInvoice();

            //Converter Base
            var baseConvert =
                Registration.DirectAccounting.DirectRegistrationReceiptConverter.Converter(pHeaderContent,
                    pSinglePayment: false);
            // A null base result gives an empty TableInvoice with no positions, taxes or table
            // number, and never a ProformaInvoice.
            if (baseConvert == null)
                {
                return result;
                }

            // The invoice kind depends only on whether the base receipt holds a payment, so a base
            // receipt with no payment becomes a ProformaInvoice.
            if (baseConvert.AnyPaymentDone())
                {
                result = new TableInvoice
                    {
                    Positions = new JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList.RegistrationReceiptPositionList(),
                    Taxes = new JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax.TaxrateList(),
                    ReceiptPayment =
                        new JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.ReceiptPayment
                        {
                        Elements =
                            new JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.
                            PaymentElementList()
                        }
                    };
                }
            else
                {
                result = new ProformaInvoice
                    {
                    Positions = new JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList.RegistrationReceiptPositionList(),
                    Taxes = new JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax.TaxrateList(),
                    ReceiptPayment =
                        new JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.ReceiptPayment()
                    };
                }

            //base Values
            result.Positions = baseConvert.Positions;
            // The base conversion's positions, taxes and payment overwrite the ones set in the
            // branch above, whichever invoice kind was chosen.
            result.Taxes = baseConvert.Taxes;
            result.ReceiptPayment = baseConvert.ReceiptPayment;

            // Sub-records are scanned only when a list is present, and null entries or entries
            // without classification or content are skipped.
            if (pHeaderContent.Value != null)
                {
                //Table Specific
                foreach (var content in pHeaderContent.Value)
                    {
                    if (content != null && content.Classification != null && content.Content != null)
                        {
                        var classi = content.Classification;
                        if (classi.ContentType == JournalModels.P1P2BasedModel.Enum.P2ContentType.TableNumber)
                            {
                            // Field 0 of a TableNumber record is the table number. If several such
                            // records occur, the last one wins.
                            result.TableNumber = content.Content.GetContentAsLong(0);
                            }
                        }
                    }
                }
            return result;
            }
        }
    }
