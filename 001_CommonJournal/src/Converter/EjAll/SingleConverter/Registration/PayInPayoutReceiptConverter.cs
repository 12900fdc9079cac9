using System;
using System.Collections.Generic;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration
{
    /// <summary>
    /// Converter for any union of contenttypes that appear on a payinpayoutreceipt.
    /// PayInPayoutReceipt is a receipt that contains positions for payins, payouts and modifications
    /// to the used payment currency.
    /// 
    /// On this receipt, no items can be sold. 
    /// </summary>
    public static class PayInPayoutReceiptConverter
    {
        /// <summary>
        /// Converts a KeyValuePair into a PayinPayoutReceipt.
        /// </summary>
        /// <param name="pHeaderContent">The input that contains payin / payout content</param>
        /// <returns>A PayinPayoutReceipt containing payment and position elements</returns>
        public static PayinPayoutReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            PayinPayoutReceipt result = new PayinPayoutReceipt
                {
                    Positions = new RegistrationReceiptPositionList(), 
                    ReceiptPayment = new ReceiptPayment
                        {
                            Elements = new Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.PaymentElementList()
                        }
                };

            P1P2BasedRecord head = pHeaderContent.Key;
            if (head.GetReceiptNumber() == 57)
            {
                Console.WriteLine();
            }

            P1P2BasedRecordList list = pHeaderContent.Value;

            // Set when any record's RecordType is CancelReceipt, wherever it appears in the list.
            // The reversal waits until all payments and positions are collected.
            bool isCancelReceipt = false;

            if (list != null)
            {
                foreach (P1P2BasedRecord record in list)
                {
                    // Records without content or classification are skipped, because both are read
                    // below.
                    if (record == null || record.Content == null)
                        continue;

                    if (record.Classification == null)
                        continue;

                    if (record.Classification.RecordType == P1ContentType.CancelReceipt)
                    {
                        isCancelReceipt = true;
                    }

                    // Payment records are matched first and end with continue, so they never also
                    // become positions.
                    if (IsAnyPaymentType(record.Classification.ContentType))
                    {
                        CashFlowType type = ContentPaymentTypeToCashflowType(record.Classification.ContentType);

                        PaymentElement paymentElement =
                            Common_Journal.Converter.EjAll.SingleConverter.Registration.PaymentElementConverter.Convert(record.Content, type);

                        result.ReceiptPayment.Elements.Add(paymentElement);
                        continue;
                    }

                    if (record.Classification.ContentType == P2ContentType.PayinPayOut)
                    {
                        string text = record.Content.GetContentAsString(1);
                        decimal amount = record.Content.GetContentAsDecimal(2);

                        PayinPayoutPosition payinPayoutPosition;

                        // Both branches build the same type; the sign stays on Amount, so a
                        // negative amount is kept as is.
                        if (amount < 0)
                            payinPayoutPosition = new PayinPayoutPosition();
                        else
                            payinPayoutPosition = new PayinPayoutPosition();

                        payinPayoutPosition.Amount = amount;
                        payinPayoutPosition.PositionText = text;

                        result.Positions.Add(payinPayoutPosition);
                    }
                }

                // Cancelling only happens when the list is non-null; with a null list the receipt
                // keeps its empty payment and position lists.
                if (isCancelReceipt)
                {
                    CancelReceipt(result);
                }
            }

            return result;
        }

        /// <summary>
        /// Is the content type any payment type?
        /// </summary>
        /// <param name="pContentType">The type to check</param>
        /// <returns>True if yes else false.</returns>
        private static bool IsAnyPaymentType(P2ContentType pContentType)
        {
            // Relies on ContentPaymentTypeToCashflowType returning Unknown for every non-payment
            // content type.
            return ContentPaymentTypeToCashflowType(pContentType) != CashFlowType.Unknown;
        }

        /// <summary>
        /// Converts a contenttype into a cashflowtype
        /// </summary>
        /// <param name="pContentType">The ContentType eg. TEXT, CHECK</param>
        /// <returns>The converted Cashflowtype</returns>
        private static CashFlowType ContentPaymentTypeToCashflowType(P2ContentType pContentType)
        {
            // Only these four content types count as payments; every other type maps to Unknown.
            switch (pContentType)
            {
                case P2ContentType.CashPayment:
                    return CashFlowType.Cash;

                case P2ContentType.CreditPayment:
                    return CashFlowType.Credit;

                case P2ContentType.CheckPayment:
                    return CashFlowType.Check;

                case P2ContentType.ForeignCurrencyPayment:
                    return CashFlowType.ForeignCurrency;
            }

            return CashFlowType.Unknown;
        }


        /// <summary>
        /// Cancels a receipt. Reverses the values.
        /// </summary>
        /// <param name="pResult">PayinPayoutReceipt</param>
        private static void CancelReceipt(PayinPayoutReceipt pResult)
        {
            if (pResult == null)
                return;

            // Reversed copies are built in a separate list first and appended afterwards, because
            // adding to Elements while enumerating it would throw. The originals stay in place.
            // Example: a payment of 10 is kept, and -10 is added next to it.
            if (pResult.ReceiptPayment != null && pResult.ReceiptPayment.Elements != null)
            {
                PaymentElementList list = new PaymentElementList();

                foreach (PaymentElement paymentElement in pResult.ReceiptPayment.Elements)
                {
                    PaymentElement pe = new PaymentElement(paymentElement);
                    pe.ReverseValues();
                    list.Add(pe);
                }

                //now add them in the result.
                foreach (PaymentElement paymentElement in list)
                {
                    pResult.ReceiptPayment.Elements.Add(paymentElement);
                }
            }

            if (pResult.Positions == null)
                pResult.Positions = new RegistrationReceiptPositionList();

            // The cancel position refers to a copy of the list it is then added to. Its amount is
            // the negated total taken before it is added. Example: positions 5 and 15 give a
            // cancel amount of -20.
            RegistrationReceiptCancelPosition cancelPosition = new RegistrationReceiptCancelPosition()
                {
                    CanceledPositions = new RegistrationReceiptPositionList(pResult.Positions),
                    Amount = pResult.Positions.GetTotalAmount(false)*-1,
                };

            pResult.Positions.Add(cancelPosition);
        }
    }
}
