/*
 * Groups the payment elements of one receipt with the change handed back (Drawback) and the clerk.
 * Totals, reversal and the foreign-currency queries walk Elements and treat a null Elements as
 * empty; where they read amounts they skip null elements. TryFillMissingValuesInForeignCurrencies
 * completes foreign-currency elements that have no amount. It gives them what the positions' total
 * leaves after the other payments and the change, and then lets each one derive its conversion
 * factor.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment
{
    [Serializable]
    public class ReceiptPayment
    {
        public PaymentElementList Elements { get; set; }
        public decimal Drawback { get; set; }
        public Clerk Clerk { get; set; }

        public override string ToString()
        {
            string result = "";

            if (Elements != null)
            {
                foreach (PaymentElement element in Elements)
                {
                    result += element + "\n";
                }
            }

            return result;
        }

        public decimal GetTotalPaymentWithoutDrawback()
        {
            var total = new decimal(0);

            if (Elements != null)
            {
                foreach (PaymentElement paymentElement in Elements)
                {
                    if (paymentElement != null)
                    {
                        total += paymentElement.Amount;
                    }
                }
            }

            return total;
        }

        /// <summary>
        /// Example: elements 20.00 and 5.00 with Drawback 3.00 give 25.00 - 3.00 = 22.00.
        /// </summary>
        public decimal GetTotalPaymentWithDrawback()
        {
            decimal total = GetTotalPaymentWithoutDrawback();

            return total - Drawback;
        }

        /// <summary>
        /// Negates the Amount of every non-null element in place; Drawback keeps its sign.
        /// </summary>
        public void ReverseValues()
        {
            if (Elements != null)
            {
                foreach (PaymentElement element in Elements)
                {
                    if (element != null)
                    {
                        element.Amount = element.Amount * new decimal(-1);
                    }
                }
            }
        }

        public bool ContainsForeignCurrencyPayment()
        {
            if (Elements != null)
            {
                foreach (PaymentElement element in Elements)
                {
                    if (element is ForeignCurrencyPaymentElement)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a new list, empty when there are no foreign-currency elements; Elements itself
        /// is left as it is.
        /// </summary>
        public PaymentElementList GetForeignCurrencyPayments()
        {
            var results = new PaymentElementList();

            if (Elements != null)
            {
                foreach (PaymentElement element in Elements)
                {
                    if (element is ForeignCurrencyPaymentElement)
                    {
                        results.Add(element);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// pAmountFromPositions is the total the payments should cover. An element's Amount is
        /// filled only when it is 0, as that total minus the non-foreign payments minus Drawback.
        /// Example: positions 50.00, cash 30.00 and Drawback 2.00 give 50.00 - 30.00 - 2.00 =
        /// 18.00.
        /// </summary>
        public void TryFillMissingValuesInForeignCurrencies(decimal pAmountFromPositions)
        {
            if (Elements != null)
            {
                foreach (PaymentElement element in Elements)
                {
                    if (element is ForeignCurrencyPaymentElement)
                    {
                        var paymentElement = element as ForeignCurrencyPaymentElement;

                        if (paymentElement.Amount == 0)
                        {
                            decimal nonForeignCurrencyAmount = GetNonForeignCurrencyAmount();
                            decimal drawbackSwitched = Drawback * new decimal(-1);
                            paymentElement.Amount = pAmountFromPositions - nonForeignCurrencyAmount +
                                                    drawbackSwitched;
                        }

                        // Only elements that already have a Currency whose factor is 0 get a
                        // factor here, computed from the Amount set above; an element without a
                        // Currency gets none.
                        if (paymentElement.Currency != null)
                        {
                            if (paymentElement.Currency.Factor == 0)
                            {
                                paymentElement.SetConversionFactorByValues();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums the amounts of non-null elements that are not foreign-currency payments.
        /// </summary>
        private decimal GetNonForeignCurrencyAmount()
        {
            decimal aggregate = new decimal(0);

            if (Elements != null)
            {
                foreach (PaymentElement paymentElement in Elements)
                {
                    if (paymentElement != null)
                    {
                        if (!(paymentElement is ForeignCurrencyPaymentElement))
                        {
                            aggregate += paymentElement.Amount;
                        }
                    }
                }
            }

            return aggregate;
        }

        /// <summary>
        /// Returns null when Elements is null, otherwise whatever the list's GetLastElement
        /// returns.
        /// </summary>
        public PaymentElement GetLastElement()
        {
            if (Elements != null)
                return Elements.GetLastElement();

            return null;
        }
    }
}
