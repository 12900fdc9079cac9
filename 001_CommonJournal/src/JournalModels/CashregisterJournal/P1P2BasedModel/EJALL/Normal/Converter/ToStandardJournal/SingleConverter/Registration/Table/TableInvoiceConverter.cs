/*
 * Builds a table invoice from one receipt header and its records by first running the general
 * direct-registration conversion and then reusing its results. Whether any payment was made
 * decides the result type: a TableInvoice when paid, a ProformaInvoice otherwise. Positions,
 * taxes, payment and security come from the intermediate receipt. A second pass over the same
 * records then picks up the table number.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Positions;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Taxes;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum.PaymentRelated;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.General.Security.BsiLog;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Payment;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum.ImportExportResult;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record.PaymentRelated;


namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Table
{
    /// <summary>
    /// Enthält Funktionen um Buchungsbelege des Typs "Zahlungsbeleg" aus einem EJAll Journal in die standardisierte Journaldatenstruktur zu konvertieren.
    /// </summary>
    public static class TableInvoiceConverter
    {
        /// <summary>
        /// The same header and records are passed unchanged to
        /// DirectRegistrationReceiptConverter.Converter with false as its second argument, so the
        /// record list is read twice: once there and once in the loop below.
        /// </summary>
        public static TableInvoice Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            TableInvoice actReceipt = new TableInvoice();
            DirectRegistrationReceipt tmpReceipt = DirectRegistrationReceiptConverter.Converter(pHeaderContent, false);

            // A null intermediate result yields a bare TableInvoice with no table number, because
            // the record loop is never reached.
            if (tmpReceipt == null)
            {
                return actReceipt;
            }

            // With no payment the result is a ProformaInvoice, which the assignment shows is a
            // kind of TableInvoice, so the return type covers both.
            if (tmpReceipt.AnyPaymentDone())
            {
                actReceipt = new TableInvoice()
                {
                    Positions = new RegistrationReceiptPositionList(),
                    Taxes = new TaxrateList(),
                    ReceiptPayment = new ReceiptPayment()
                    {
                        Elements = new PaymentElementList()
                    },
                };
            }
            else
            {
                actReceipt = new ProformaInvoice()
                {
                    Positions = new RegistrationReceiptPositionList(),
                    Taxes = new TaxrateList(),
                    ReceiptPayment = new ReceiptPayment(),
                };
            }

            // These four assignments replace the lists created in the initializers above, so the
            // result holds the intermediate receipt's own Positions, Taxes, ReceiptPayment and
            // Security.
            actReceipt.Positions = tmpReceipt.Positions;
            actReceipt.Taxes = tmpReceipt.Taxes;
            actReceipt.ReceiptPayment = tmpReceipt.ReceiptPayment;
            actReceipt.Security = tmpReceipt.Security;

            // The body is scanned again only for TableNumber records, and every other record type
            // is ignored in this pass.
            if (pHeaderContent.Value != null)
            {
                foreach (P1P2BasedRecord actRecord in pHeaderContent.Value)
                {
                    if (actRecord != null && actRecord.Classification != null && actRecord.Content != null)
                    {
                        if (actRecord.Classification.ContentType == P2ContentType.TableNumber)
                        {
                            // Field 0 holds the table number; when there are several TableNumber
                            // records, the last one wins.
                            actReceipt.TableNumber = actRecord.Content.GetContentAsLong(0);
                        }
                    }
                }
            }

            return actReceipt;
        }
    }
}
