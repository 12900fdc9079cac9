/*
 * Converts a payment-type transfer header into a receipt whose payment list holds one Check
 * element and one Cash element for each transfer record. Only records with content type
 * PaymentTransfer contribute; null records, unclassified records and other types are skipped.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PaymentTypeTransfer;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration
{
    /// <summary>
    /// The class is not static, but Convert is, so no instance is needed to call it.
    /// </summary>
    public class PaymentTypeTransferReceiptConverter
    {
        public static PaymentTypeTransferReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            var result = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PaymentTypeTransfer.PaymentTypeTransferReceipt {
                ReceiptPayment = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.ReceiptPayment {
                    Elements = new PaymentElementList()
                }
            };
            var content = pHeaderContent.Value;
            // The record list is enumerated without a null check, so callers must pass a list. An
            // empty list gives an empty element list.
            foreach (var e in content)
            {
                if (e != null)
                {
                    var classification = e.Classification;
                    if (classification != null && classification.ContentType == P2ContentType.PaymentTransfer)
                    {
                        // Field 0 is the check amount and field 1 the cash amount. A record with
                        // 50.00 and 20.00 adds Check 50.00 and then Cash 20.00, always in that
                        // order. Content is read without a null check.
                        var checkElement = new PaymentElement()
                        {
                            CashflowType = CashFlowType.Check,
                            PaymentTypeName = "Scheck",
                            Amount = e.Content.GetContentAsDecimal(0)
                        };
                        var cashElement = new PaymentElement()
                        {
                            CashflowType = CashFlowType.Cash,
                            PaymentTypeName = "Bar",
                            Amount = e.Content.GetContentAsDecimal(1)
                        };
                        result.ReceiptPayment.Elements.Add(checkElement);
                        result.ReceiptPayment.Elements.Add(cashElement);
                    }
                }
            }
            return result;
        }
    }
}
