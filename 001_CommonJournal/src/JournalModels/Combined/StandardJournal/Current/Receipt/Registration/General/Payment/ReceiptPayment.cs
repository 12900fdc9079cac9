/*
 * Models the payment side of a receipt: a list of payment elements, a drawback and an optional
 * clerk. Totals are summed from element amounts, with the drawback subtracted on request, and
 * ReverseValues negates the amounts. TryFillMissingValuesInForeignCurrencies completes foreign
 * currency elements from the receipt's position total. It first derives a missing Amount from the
 * non-foreign payments and the drawback, then lets the element compute its conversion factor.
 * Every member that reads Elements tolerates a null list.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment
{
    /// <summary>
    /// This class represents the payment element as model for the registration receipt.
    /// Payment means payed methods and their amounts. A clerk may also be specified
    /// </summary>
    [Serializable]
    public class ReceiptPayment
    {
        public ReceiptPayment()
        {
        }

        /// <summary>
        /// Deep copy: the clerk and each element are cloned, each element through the constructor
        /// of its runtime type so foreign currency data is kept. Elements is a new list even when
        /// the source list is null, but a null source leaves Elements itself null.
        /// </summary>
        public ReceiptPayment(ReceiptPayment pOther)
        {
            if (pOther == null)
            {
                return;
            }

            this.Drawback = pOther.Drawback;

            if (pOther.Clerk != null)
            {
                this.Clerk = new Clerk(pOther.Clerk);
            }

            Elements = new PaymentElementList();

            if (pOther.Elements != null)
            {
                foreach (PaymentElement inPayment in pOther.Elements)
                {
                    if (inPayment is ForeignCurrencyPaymentElement)
                    {
                        this.Elements.Add(new ForeignCurrencyPaymentElement(inPayment as ForeignCurrencyPaymentElement));
                    }
                    else
                    {
                        this.Elements.Add(new PaymentElement(inPayment));
                    }
                }
            }
        }

        public PaymentElementList Elements { get; set; }

        public decimal Drawback { get; set; }

        public Clerk Clerk { get; set; }

        public override string ToString()
        {
            string retVal = "";

            if (Elements != null)
            {
                foreach (PaymentElement p in Elements)
                {
                    retVal += p + "\n";
                }
            }

            return retVal;
        }

        /// <summary>
        /// Sums all non-null element amounts; a null or empty list gives 0.
        /// </summary>
        public decimal GetTotalPaymentWithoutDrawback()
        {
            decimal total = 0;

            if (Elements != null)
            {
                foreach (PaymentElement p in Elements)
                {
                    if (p != null)
                    {
                        total += p.Amount;
                    }
                }
            }

            return total;
        }

        /// <summary>
        /// Example: elements of 50 and 20 with Drawback 5 give 70 - 5 = 65.
        /// </summary>
        public decimal GetTotalPaymentWithDrawback()
        {
            return GetTotalPaymentWithoutDrawback() - this.Drawback;
        }

        /// <summary>
        /// Only element amounts change sign; Drawback keeps its sign.
        /// </summary>
        public void ReverseValues()
        {
            if (Elements != null)
            {
                foreach (PaymentElement p in Elements)
                {
                    if (p != null)
                    {
                        p.Amount *= -1;
                    }
                }
            }
        }

        public bool ContainsForeignCurrencyPayment()
        {
            if (Elements != null)
            {
                foreach (PaymentElement e in Elements)
                {
                    if (e is ForeignCurrencyPaymentElement)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The returned list is new but holds the same element objects, so changes made through it
        /// reach this payment.
        /// </summary>
        public PaymentElementList GetForeignCurrencyPayments()
        {
            PaymentElementList toReturn = new PaymentElementList();

            if (Elements != null)
            {
                foreach (PaymentElement e in Elements)
                {
                    if (e is ForeignCurrencyPaymentElement)
                    {
                        toReturn.Add(e);
                    }
                }
            }

            return toReturn;
        }

        /// <summary>
        /// pAmountFromPositions is the receipt total the payments must cover. Example: positions of
        /// 100, cash of 60 and Drawback 5 give a foreign element with Amount 0 the value 100 - 60 -
        /// 5 = 35. With ValueForeignCurrency 40, its factor becomes 35 / 40 = 0.875, rounded to
        /// 0.88.
        /// </summary>
        public void TryFillMissingValuesInForeignCurrencies(decimal pAmountFromPositions)
        {
            if (Elements != null)
            {
                foreach (PaymentElement e in Elements)
                {
                    if (e is ForeignCurrencyPaymentElement)
                    {
                        ForeignCurrencyPaymentElement fCur = e as ForeignCurrencyPaymentElement;

                        // Only a zero Amount is filled, and only the non-foreign payments are
                        // subtracted from the position total.
                        if (fCur.Amount == 0.0M)
                        {
                            decimal payments = this.GetNonForeignCurrencyAmount();
                            decimal pDrawback = this.Drawback * -1;
                            decimal valueForThisCurrency = pAmountFromPositions - payments + pDrawback;
                            fCur.Amount = valueForThisCurrency;
                        }

                        // The factor is computed only when a currency exists and has no factor
                        // yet, so a factor that is already set is kept.
                        if (fCur.Currency != null && fCur.Currency.Factor == 0.0M)
                        {
                            fCur.SetConversionFactorByValues();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds up the amounts of the non-null elements that are not foreign currency elements.
        /// </summary>
        private decimal GetNonForeignCurrencyAmount()
        {
            decimal amount = 0;

            if (Elements != null)
            {
                foreach (PaymentElement e in Elements)
                {
                    if (e != null)
                    {
                        if (!(e is ForeignCurrencyPaymentElement))
                        {
                            amount += e.Amount;
                        }
                    }
                }
            }

            return amount;
        }

        /// <summary>
        /// Delegates to the list, giving null when Elements is null or empty.
        /// </summary>
        public PaymentElement GetLastElement()
        {
            if (Elements != null)
            {
                return this.Elements.GetLastElement();
            }

            return null;
        }
    }
}
