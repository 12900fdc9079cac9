/*
 * Builds pickup, loan, pay-in and payout receipts from one header record and its content records.
 * Each public method walks the content list and turns payment element records into payment
 * elements through PaymentElementConverter. It then forces every amount to one sign for the
 * receipt kind. Pay-in amounts become positive; pickup, loan and payout amounts become negative.
 * The signed amounts are summed by GetTotalPaymentAmount, and CreatePayinPayoutPosition turns that
 * sum into a single position. Pay-in and payout also gather log message links into a BsiLog
 * attached as the receipt's security data. The header record in the pair's key is not read.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using CytaNex.IF.LogMessageLink;
using Common_Journal.JournalModels.General.Security.BsiLog;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Registration
{
    public static class PayinPayoutConverter
    {
        /// <summary>
        /// Only PaymentElement records are used; any other content type, log message links
        /// included, is skipped. A null content list gives a receipt with no elements and one
        /// zero-amount position.
        /// </summary>
        public static PickupReceipt ToPickupReceipt(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReceiptHeader pHeader)
        {
            // The element list is created up front so the loop can add to it and the total always
            // has a list to sum, even when nothing is added.
            PickupReceipt ret = new PickupReceipt {ReceiptPayment = new ReceiptPayment()};
            ret.ReceiptPayment.Elements = new PaymentElementList();

            P1P2BasedRecordList contentList = pHeaderContentPair.Value;
            if (contentList != null)
            {
                foreach (P1P2BasedRecord record in contentList)
                {
                    if (record != null && record.Classification != null && record.Classification.ContentType == P2ContentType.PaymentElement)
                    {
                        var item = PaymentElementConverter.Convert(record, pHeader);
                        if (item != null)
                        {
                            // Positive amounts are negated and zero or negative ones are kept, so
                            // every stored amount ends up at or below zero; for example 50 becomes
                            // -50 and -20 stays -20.
                            if (item.Amount > decimal.Zero)
                            {
                                item.Amount *= decimal.MinusOne;
                            }

                            ret.ReceiptPayment.Elements.Add(item);
                        }
                    }
                }
            }

            // The sum is taken after the sign change, so the position carries the signed total;
            // elements 50 and 20 give -70.
            var sum = GetTotalPaymentAmount(ret.ReceiptPayment);
            ret.Positions = CreatePayinPayoutPosition(sum);
            return ret;
        }

        /// <summary>
        /// Wraps the total in one PayinPayoutPosition inside a new list. The text is chosen by
        /// sign: only a total above zero gets "Einzahlungsbetrag". A total of zero or below gets
        /// "Auszahlungsbetrag", so an empty receipt with total 0 is labelled that way too.
        /// </summary>
        private static RegistrationReceiptPositionList CreatePayinPayoutPosition(decimal pTotalAMount)
        {
            RegistrationReceiptPositionList positions = new RegistrationReceiptPositionList();
            PayinPayoutPosition position = new PayinPayoutPosition
            {
                Amount = pTotalAMount
            };
            if (position.Amount > decimal.Zero)
            {
                position.PositionText = "Einzahlungsbetrag";
            }
            else
            {
                position.PositionText = "Auszahlungsbetrag";
            }

            positions.Add(position);
            return positions;
        }

        /// <summary>
        /// Adds the amounts of all non-null elements, starting from zero. A null payment or null
        /// element list gives 0 rather than an error.
        /// </summary>
        private static decimal GetTotalPaymentAmount(ReceiptPayment pReceiptPayment)
        {
            decimal ret = new decimal();
            if (pReceiptPayment != null && pReceiptPayment.Elements != null)
            {
                foreach (PaymentElement paymentElement in pReceiptPayment.Elements)
                {
                    if (paymentElement != null)
                    {
                        ret += paymentElement.Amount;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Works the same way as ToPickupReceipt: only payment elements are read, positive amounts
        /// are negated, and log message links are ignored.
        /// </summary>
        public static LoanReceipt ToLoanReceipt(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReceiptHeader pHeader)
        {
            LoanReceipt ret = new LoanReceipt { ReceiptPayment = new ReceiptPayment { Elements = new PaymentElementList() } };

            P1P2BasedRecordList contentList = pHeaderContentPair.Value;
            if (contentList != null)
            {
                foreach (P1P2BasedRecord record in contentList)
                {
                    if (record != null && record.Classification != null && record.Classification.ContentType == P2ContentType.PaymentElement)
                    {
                        var item = PaymentElementConverter.Convert(record, pHeader);
                        if (item != null)
                        {
                            if (item.Amount > decimal.Zero)
                            {
                                item.Amount *= decimal.MinusOne;
                            }
                            ret.ReceiptPayment.Elements.Add(item);
                        }
                    }
                }
            }
            var sum = GetTotalPaymentAmount(ret.ReceiptPayment);
            ret.Positions = CreatePayinPayoutPosition(sum);

            return ret;
        }

        /// <summary>
        /// Unlike pickup and loan, this switches on the content type, so log message links are kept
        /// as well as payment elements. Other content types fall through the switch unhandled.
        /// </summary>
        public static PayinReceipt ToPayinReceipt(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReceiptHeader pHeader)
        {
            PayinReceipt ret = new PayinReceipt { ReceiptPayment = new ReceiptPayment { Elements = new PaymentElementList() } };

            P1P2BasedRecordList contentList = pHeaderContentPair.Value;
            if (contentList != null)
            {
                foreach (P1P2BasedRecord record in contentList)
                {
                    if (record != null && record.Classification != null)
                    {
                        switch (record.Classification.ContentType)
                        {
                            case P2ContentType.PaymentElement:
                                {
                                    var item = PaymentElementConverter.Convert(record, pHeader);
                                    if (item != null)
                                    {
                                        // Pay-in flips the sign the other way: negative amounts
                                        // become positive, so -30 is stored as 30. The resulting
                                        // total is then normally above zero and labelled
                                        // "Einzahlungsbetrag".
                                        if (item.Amount < decimal.Zero)
                                            {
                                            item.Amount *= decimal.MinusOne;
                                        }
                                        ret.ReceiptPayment.Elements.Add(item);
                                    }
                                }
                                break;
                            // Each link record is converted and appended to the receipt's BsiLog
                            // list. The BsiLog and its list are created on first use, so later
                            // links go to the same list.
                            case P2ContentType.LogMessageLink:
                                {
                                    LogMessageLink item = LogMessageLinkConverter.Convert(record, pHeader);
                                    if (ret.Security == null)
                                    {
                                        ret.Security = new BsiLog();
                                    }

                                    // The cast guards the case where Security already holds some
                                    // other type; the link is then not stored.
                                    if (ret.Security as BsiLog != null)
                                    {
                                        if ((ret.Security as BsiLog).LogMessageLinkList == null)
                                        {
                                            (ret.Security as BsiLog).LogMessageLinkList = new LogMessageLinkList();
                                        }

                                        (ret.Security as BsiLog).LogMessageLinkList.Add(item);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            var sum = GetTotalPaymentAmount(ret.ReceiptPayment);
            ret.Positions = CreatePayinPayoutPosition(sum);

            return ret;
        }

        /// <summary>
        /// Mirrors ToPayinReceipt, including the log message link handling, but it forces amounts
        /// negative like pickup and loan.
        /// </summary>
        public static PayoutReceipt ToPayoutReceipt(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReceiptHeader pHeader)
        {
            PayoutReceipt ret = new PayoutReceipt { ReceiptPayment = new ReceiptPayment { Elements = new PaymentElementList() } };

            P1P2BasedRecordList contentList = pHeaderContentPair.Value;
            if (contentList != null)
            {
                foreach (P1P2BasedRecord record in contentList)
                {
                    if (record != null && record.Classification != null)
                    {
                        switch (record.Classification.ContentType)
                        {
                            case P2ContentType.PaymentElement:
                                {
                                    var item = PaymentElementConverter.Convert(record, pHeader);
                                    if (item != null)
                                    {
                                        // A payout of 40 is stored as -40, so its total is zero or
                                        // below and it gets the "Auszahlungsbetrag" text.
                                        if (item.Amount > decimal.Zero)
                                        {
                                            item.Amount *= decimal.MinusOne;
                                        }
                                        ret.ReceiptPayment.Elements.Add(item);
                                    }
                                }
                                break;
                            case P2ContentType.LogMessageLink:
                                {
                                    LogMessageLink item = LogMessageLinkConverter.Convert(record, pHeader);
                                    if (ret.Security == null)
                                    {
                                        ret.Security = new BsiLog();
                                    }

                                    if (ret.Security as BsiLog != null)
                                    {
                                        if ((ret.Security as BsiLog).LogMessageLinkList == null)
                                        {
                                            (ret.Security as BsiLog).LogMessageLinkList = new LogMessageLinkList();
                                        }

                                        (ret.Security as BsiLog).LogMessageLinkList.Add(item);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            var sum = GetTotalPaymentAmount(ret.ReceiptPayment);
            ret.Positions = CreatePayinPayoutPosition(sum);

            return ret;
        }
    }
}
