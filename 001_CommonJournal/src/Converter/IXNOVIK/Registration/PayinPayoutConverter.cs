/*
 * Builds the four cash-movement receipts (pickup, loan, payin and payout) from a
 * header-and-content record group. Each public method walks the content records and converts every
 * record classified as PaymentElement through PaymentElementConverter, together with the receipt
 * header. It then forces the element's sign and collects the elements into the receipt's payment
 * list; records of other content types are skipped. GetTotalPaymentAmount sums the stored
 * elements, and CreatePayinPayoutPosition turns that sum into a single position whose text depends
 * on the sign. Pickup, loan and payout make amounts zero or below, while payin makes them zero or
 * above.
 */
using System.Collections.Generic;
using Common_Journal.Converter.IXNOVIK.General;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;

namespace Common_Journal.Converter.IXNOVIK.Registration
{
    public static class PayinPayoutConverter
    {
        /// <summary>
        /// Pickup receipt: every payment amount is made non-positive, so the total is zero or
        /// negative and the single position always gets the text "Auszahlungsbetrag". Example:
        /// elements of 20 and -5 become -20 and -5, giving a position amount of -25.
        /// </summary>
        public static PickupReceipt ToPickupReceipt(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
                                                    ReceiptHeader pHeader)
        {
            // The payment object is created here and its element list is assigned just below, so
            // both exist even when the content list is null, and the receipt then carries an empty
            // payment.
            PickupReceipt returnWert = new PickupReceipt
                                           {
                                               ReceiptPayment = new ReceiptPayment()
                                           };

            returnWert.ReceiptPayment.Elements = new PaymentElementList();

            P1P2BasedRecordList paymentElements = pHeaderContentPair.Value;

            // A null content list adds no elements, and the total computed below is then 0.
            if (paymentElements != null)
            {
                foreach (P1P2BasedRecord currentPaymentElement in paymentElements)
                {
                    // Only PaymentElement records are converted; any other content type matches no
                    // case of the switch and is dropped.
                    switch (currentPaymentElement.Classification.ContentType)
                    {
                        case P2ContentType.PaymentElement:
                            PaymentElement newPaymentElement = PaymentElementConverter.Convert(currentPaymentElement,
                                                                                               pHeader);

                            // Positive amounts are negated, while negative or zero amounts are
                            // kept, so no element of a pickup ends up positive.
                            if (newPaymentElement.Amount > 0)
                            {
                                newPaymentElement.Amount *= -1;
                            }

                            returnWert.ReceiptPayment.Elements.Add(newPaymentElement);
                            break;
                    }
                }
            }

            // The total is computed from the elements already stored, after the sign change, so it
            // reflects the adjusted amounts.
            decimal totalPaymentAmount = GetTotalPaymentAmount(returnWert.ReceiptPayment);
            returnWert.Positions = CreatePayinPayoutPosition(totalPaymentAmount);

            return returnWert;
        }

        /// <summary>
        /// Wraps the total in a one-element position list. The text is chosen by sign: only a
        /// strictly positive amount gets "Einzahlungsbetrag", and zero or negative totals,
        /// including the empty case, get "Auszahlungsbetrag".
        /// </summary>
        private static RegistrationReceiptPositionList CreatePayinPayoutPosition(decimal pTotalAMount)
        {
            RegistrationReceiptPositionList returnWert = new RegistrationReceiptPositionList();

            PayinPayoutPosition newPosition = new PayinPayoutPosition
                                                  {
                                                      Amount = pTotalAMount
                                                  };

            // Example: a payin total of 15 takes this branch, while a payout total of -15 or a
            // total of exactly 0 falls to the else branch.
            if (newPosition.Amount > 0)
            {
                newPosition.PositionText = "Einzahlungsbetrag";
            }
            else
            {
                newPosition.PositionText = "Auszahlungsbetrag";
            }

            returnWert.Add(newPosition);
            return returnWert;
        }

        /// <summary>
        /// Sums the element amounts. A null payment, a null element list or a null element
        /// contributes nothing, so the result is 0 when there is nothing to add.
        /// </summary>
        private static decimal GetTotalPaymentAmount(ReceiptPayment pReceiptPayment)
        {
            decimal returnWert = 0;

            if (pReceiptPayment != null)
            {
                if (pReceiptPayment.Elements != null)
                {
                    foreach (PaymentElement payment in pReceiptPayment.Elements)
                    {
                        if (payment != null)
                        {
                            returnWert += payment.Amount;
                        }
                    }
                }
            }


            return returnWert;
        }


        /// <summary>
        /// Like the other three methods, a group without content yields an empty payment list
        /// and a zero total.
        /// </summary>
        public static LoanReceipt ToLoanReceipt(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
                                                ReceiptHeader pHeader)
        {
            LoanReceipt returnWert = new LoanReceipt
                                         {
                                             ReceiptPayment = new ReceiptPayment()
                                                                  {
                                                                      Elements = new PaymentElementList()
                                                                  }
                                         };


            P1P2BasedRecordList paymentElements = pHeaderContentPair.Value;

            // Without braces the if guards the whole foreach, so a null list skips the loop
            // entirely.
            if (paymentElements != null)
            foreach (P1P2BasedRecord currentPaymentElement in paymentElements)
            {
                switch (currentPaymentElement.Classification.ContentType)
                {
                    case P2ContentType.PaymentElement:
                        PaymentElement newPaymentElement = PaymentElementConverter.Convert(currentPaymentElement,
                                                                                           pHeader);
                        // As with pickups, a positive amount is multiplied by -1: an amount of 30
                        // becomes -30. The resulting non-positive total always selects
                        // "Auszahlungsbetrag".
                        if (newPaymentElement.Amount > 0)
                        {
                            newPaymentElement.Amount = newPaymentElement.Amount*-1;
                        }
                        returnWert.ReceiptPayment.Elements.Add(newPaymentElement);
                        break;
                }
            }


            decimal totalPaymentAmount = GetTotalPaymentAmount(returnWert.ReceiptPayment);
            returnWert.Positions = CreatePayinPayoutPosition(totalPaymentAmount);

            return returnWert;
        }


        /// <summary>
        /// Payin receipt, the mirror of the other three: amounts are made non-negative. Any
        /// positive element therefore makes the total positive and gives "Einzahlungsbetrag". The
        /// position reads "Auszahlungsbetrag" only when every element is zero or there are none.
        /// </summary>
        public static PayinReceipt ToPayinReceipt(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
                                                  ReceiptHeader pHeader)
        {
            PayinReceipt returnWert = new PayinReceipt
                                          {
                                              ReceiptPayment = new ReceiptPayment()
                                                                   {
                                                                       Elements = new PaymentElementList()
                                                                   }
                                          };


            P1P2BasedRecordList paymentElements = pHeaderContentPair.Value;

            if (paymentElements != null)
            {
                foreach (P1P2BasedRecord currentPaymentElement in paymentElements)
                {
                    switch (currentPaymentElement.Classification.ContentType)
                    {
                        case P2ContentType.PaymentElement:
                            PaymentElement newPaymentElement = PaymentElementConverter.Convert(
                                currentPaymentElement, pHeader);

                            // Negative amounts are flipped: an element of -12.50 becomes 12.50 and
                            // adds 12.50 to the total.
                            if (newPaymentElement.Amount < 0)
                            {
                                newPaymentElement.Amount = newPaymentElement.Amount*-1;
                            }

                            returnWert.ReceiptPayment.Elements.Add(newPaymentElement);
                            break;
                    }
                }
            }

            // As in the other methods, the total is taken only after every element's sign was
            // adjusted, so the position amount equals the sum of the stored elements.
            decimal totalPaymentAmount = GetTotalPaymentAmount(returnWert.ReceiptPayment);
            returnWert.Positions = CreatePayinPayoutPosition(totalPaymentAmount);

            return returnWert;
        }

        /// <summary>
        /// Payout receipt: it uses the same sign rule as pickup and loan, with each positive amount
        /// negated, so the single position carries a total of zero or less.
        /// </summary>
        public static PayoutReceipt ToPayoutReceipt(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
                                                    ReceiptHeader pHeader)
        {
            PayoutReceipt returnWert = new PayoutReceipt
                                           {
                                               ReceiptPayment = new ReceiptPayment()
                                                                    {
                                                                        Elements = new PaymentElementList()
                                                                    }
                                           };


            P1P2BasedRecordList paymentElements = pHeaderContentPair.Value;

            if (paymentElements != null)
            {
                foreach (P1P2BasedRecord currentPaymentElement in paymentElements)
                {
                    switch (currentPaymentElement.Classification.ContentType)
                    {
                        case P2ContentType.PaymentElement:
                            PaymentElement newPaymentElement = PaymentElementConverter.Convert(currentPaymentElement,
                                                                                               pHeader);

                            // Example: a payout element of 40 is stored as -40, while one already
                            // at -40 is left as it is.
                            if (newPaymentElement.Amount > 0)
                            {
                                newPaymentElement.Amount = newPaymentElement.Amount*-1;
                            }
                            returnWert.ReceiptPayment.Elements.Add(newPaymentElement);
                            break;
                    }
                }
            }

            decimal totalPaymentAmount = GetTotalPaymentAmount(returnWert.ReceiptPayment);
            returnWert.Positions = CreatePayinPayoutPosition(totalPaymentAmount);


            return returnWert;
        }
    }
}
