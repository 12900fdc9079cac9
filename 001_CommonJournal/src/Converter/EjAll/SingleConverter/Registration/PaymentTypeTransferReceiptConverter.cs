/*
 * Turns the records under one receipt header into a PaymentTypeTransferReceipt that holds only
 * payment elements. Each record classified as PaymentTransfer adds a check element from content
 * field 0 and a cash element from field 1, in that order. Every other record is skipped, and the
 * header key is never read.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PaymentTypeTransfer;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration
{
    /// <summary>
    /// Converts a P1P2 Based Receipt into a PaymentTypeTransferReceipt
    /// </summary>
    public class PaymentTypeTransferReceiptConverter
    {
        /// <summary>
        /// Converts a P1P2BasedRecord KeyValuePair into a PaymentTypeTransferReceipt
        /// </summary>
        /// <param name="pHeaderContent">The input</param>
        /// <returns>A PaymentTypeTransferReceipt</returns>
        public static PaymentTypeTransferReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            PaymentTypeTransferReceipt receipt = new PaymentTypeTransferReceipt
                {
                    ReceiptPayment = new ReceiptPayment
                        {
                            Elements = new PaymentElementList()
                        }
                };

            // The record list must not be null, since foreach over a null list throws; an empty
            // list gives a receipt with no elements.
            foreach (P1P2BasedRecord record in pHeaderContent.Value)
            {
                if (record == null)
                    continue;

                if (record.Classification == null)
                    continue;

                if (record.Classification.ContentType != P2ContentType.PaymentTransfer)
                    continue;

                // Example: a transfer record with fields 200 and 50 adds a check element of 200
                // followed by a cash element of 50, so two transfer records give four elements.
                PaymentElement scheck = new PaymentElement
                    {
                        CashflowType = CashFlowType.Check,
                        PaymentTypeName = "Scheck",
                        Amount = record.Content.GetContentAsDecimal(0)
                    };

                // These elements set PaymentTypeName rather than the IndividualPaymentTypeName
                // that PaymentElementConverter fills.
                PaymentElement bar = new PaymentElement
                    {
                        CashflowType = CashFlowType.Cash,
                        PaymentTypeName = "Bar",
                        Amount = record.Content.GetContentAsDecimal(1)
                    };

                receipt.ReceiptPayment.Elements.Add(scheck);
                receipt.ReceiptPayment.Elements.Add(bar);
            }

            return receipt;
        }
    }
}
