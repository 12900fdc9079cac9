/*
 * Turns a pay-in/pay-out header and its records into a PayinPayoutReceipt in one pass over the
 * records. Log-link records go into a BsiLog security block, payment records become payment
 * elements through PaymentElementConverter, and pay-in/pay-out records become positions. A
 * cancel-receipt record only sets a flag. After the pass, CancelReceipt appends reversed copies of
 * all payments and one cancel position, so the cancellation covers every record wherever the
 * marker sat. ContentPaymentTypeToCashflowType is the single mapping that both marks a record as a
 * payment and picks its cashflow type.
 */
using CytaNex.IF.LogMessageLink;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.General.Security.BsiLog;
using System;
using System.Collections.Generic;
using System.Text;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration
{
    public static class PayInPayoutReceiptConverter
    {
        public static PayinPayoutReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            // Positions and payment elements are created up front so the loop can add to them
            // without null checks. A null or empty record list therefore still yields empty lists,
            // not null ones.
            var result = new PayinPayoutReceipt {
                Positions = new RegistrationReceiptPositionList(),
                ReceiptPayment = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.ReceiptPayment {
                    Elements = new PaymentElementList()
                }
            };

            if (pHeaderContent.Key.GetReceiptNumber() == 57)
            {
                Console.WriteLine();
            }

            var content = pHeaderContent.Value;
            bool cancelReceipt = false;
            if (content != null)
            {
                foreach (var e in content)
                {
                    // Null records and records without content are skipped before any field is
                    // read.
                    if (e != null && e.Content != null)
                    {
                        var classification = e.Classification;
                        if (classification != null)
                        {
                            //check for cancel receipt
                            if (classification.RecordType == P1ContentType.CancelReceipt)
                            {
                                cancelReceipt = true;
                            }
                            //check for logs
                            else if (classification.ContentType == P2ContentType.LogMessageLink)
                            {
                                // Security is created only when the first log-link record appears,
                                // so a receipt without log links keeps Security null.
                                if (result.Security == null)
                                {
                                    result.Security = new BsiLog();
                                }
                                // A log link is added only when Security holds a BsiLog; anything
                                // else already stored there is left untouched.
                                if (result.Security is BsiLog bsiLog)
                                {
                                    if (bsiLog.LogMessageLinkList == null)
                                    {
                                        bsiLog.LogMessageLinkList = new LogMessageLinkList();
                                    }
                                    bsiLog.LogMessageLinkList.Add(EJALLSecurityConverter.Record2LogMessageLink(e));
                                }
                            }
                            //check for payments
                            if (IsAnyPaymentType(classification.ContentType))
                            {
                                // The payment test stands apart from the cancel/log chain above.
                                // For example, a CashPayment record maps to CashFlowType.Cash, and
                                // its fields are then read by PaymentElementConverter.
                                var cashflowType = ContentPaymentTypeToCashflowType(classification.ContentType);
                                var paymentElement = PaymentElementConverter.Convert(e.Content, cashflowType);
                                result.ReceiptPayment.Elements.Add(paymentElement);
                            }
                            else if (classification.ContentType == P2ContentType.PayinPayOut)
                            {
                                // Field 1 is the position text and field 2 the amount, which is
                                // stored with its sign, so -20.00 stays -20.00.
                                var text = e.Content.GetContentAsString(1);
                                var amount = e.Content.GetContentAsDecimal(2);

                                PayinPayoutPosition position = amount < 0
                                    ? new PayinPayoutPosition()
                                    : new PayinPayoutPosition();
                                position.Amount = amount;
                                position.PositionText = text;
                                result.Positions.Add(position);
                            }
                        }
                    }
                }
                // Cancellation runs only after every record has been read, so it reverses the
                // complete payment and position lists.
                if (cancelReceipt)
                {
                    CancelReceipt(result);
                }
            }
            return result;
        }

        /// <summary>
        /// A content type counts as a payment exactly when the mapping below returns something
        /// other than Unknown. Adding a case there also makes that type a payment.
        /// </summary>
        private static bool IsAnyPaymentType(P2ContentType pContentType)
        {
            return ContentPaymentTypeToCashflowType(pContentType) != CashFlowType.Unknown;
        }

        /// <summary>
        /// Only the four payment content types map to a cashflow type; every other content type
        /// returns Unknown.
        /// </summary>
        private static CashFlowType ContentPaymentTypeToCashflowType(P2ContentType pContentType)
        {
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
                default:
                    return CashFlowType.Unknown;
            }
        }

        /// <summary>
        /// Reverses the receipt in place, keeping the original entries and appending their
        /// counter-entries.
        /// </summary>
        private static void CancelReceipt(PayinPayoutReceipt pResult)
        {
            if (pResult == null)
            {
                return;
            }

            if (pResult.ReceiptPayment != null && pResult.ReceiptPayment.Elements != null)
            {
                // Reversed clones are collected in a separate list first so that Elements is not
                // modified while it is being enumerated. The originals stay, so two payment
                // elements become four.
                var paymentElementList = new PaymentElementList();
                foreach (PaymentElement paymentElement in pResult.ReceiptPayment.Elements)
                {
                    var elementClone = new PaymentElement(paymentElement);
                    elementClone.ReverseValues();
                    paymentElementList.Add(elementClone);
                }
                foreach (PaymentElement paymentElement in paymentElementList)
                {
                    pResult.ReceiptPayment.Elements.Add(paymentElement);
                }
            }
            // A missing Positions list is created so the cancel position always has somewhere to
            // go.
            if (pResult.Positions == null)
            {
                pResult.Positions = new RegistrationReceiptPositionList();
            }
            // The cancel position wraps a copy of the positions as CanceledPositions. Positions
            // totalling 30 give an Amount of -30.
            var cancelPosition = new RegistrationReceiptCancelPosition
            {
                CanceledPositions = new RegistrationReceiptPositionList(pResult.Positions),
                Amount = pResult.Positions.GetTotalAmount(false) * -1
            };
            // The cancel position is added after its copy was taken, so CanceledPositions never
            // contains the cancel position itself.
            pResult.Positions.Add(cancelPosition);
        }
    }
}
