/*
 * Holds the payment amounts of an invoice as a list of PaymentAmount entries and offers ways to
 * build, merge, filter, total and compare them. Entries can be appended as they come, or
 * aggregated so that each pairing of payment type and currency keeps one running entry.
 * AddOrAggregateByType for a whole list feeds every non-null entry through the single-amount
 * version. The filter methods return new lists that hold the same entry objects, while the copy
 * constructor makes new entries, so only a copy is independent of its source. ToString, GetSum and
 * Equals walk the entries in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment
{
    public class PaymentAmounts : List<PaymentAmount>
    {
        /// <summary>
        /// Builds new PaymentAmount objects with the same amount, type and currency, so later
        /// changes to one list's entries do not reach the other. Null entries stay null in their
        /// place, and a null source gives an empty list.
        /// </summary>
        public PaymentAmounts(PaymentAmounts pOther)
        {
            if (pOther == null)
            {
                return;
            }
            AddRange(pOther.Select(pAmount => pAmount == null ? null : new PaymentAmount
            {
                Amount = pAmount.Amount,
                PaymentType = pAmount.PaymentType,
                CurrencyCode = pAmount.CurrencyCode
            }));
        }

        public PaymentAmounts()
        {           
        }

        public void AddOrAggregateByType(decimal pAmount, DSFinVKPaymentType pType, CurrencyCodes pCurrency = CurrencyCodes.EUR)
        {
            // The match uses type and currency together, and only the first such entry is used.
            // Example: adding 10 and then 5 of one type in EUR leaves one entry of 15, while
            // adding 5 of that type in USD makes a second entry.
            PaymentAmount lNewPaytamzent = GetPaymentAmountByPaymentType(pType, pCurrency).FirstOrDefault();
            if (lNewPaytamzent  == null)
            {
                Add(new PaymentAmount
                {
                    Amount = pAmount,
                    PaymentType = pType,
                    CurrencyCode = pCurrency
                });
            }
            else
            {                
                // Updates the existing entry object in place, so any other list that holds the
                // same reference also sees the new total.
                lNewPaytamzent .Amount = lNewPaytamzent .Amount + pAmount;
            }
        }

        /// <summary>
        /// Merges another list entry by entry and skips a null list and null entries. The source
        /// entries are not changed, because only their values are carried into new or existing
        /// entries here.
        /// </summary>
        public void AddOrAggregateByType(PaymentAmounts pPaymentAmounts)
        {
            if(pPaymentAmounts!=null)
            {
                foreach(PaymentAmount lPaymentAmount in pPaymentAmounts)
                {
                    if(lPaymentAmount !=null)
                    {
                        AddOrAggregateByType(lPaymentAmount.Amount, lPaymentAmount.PaymentType, lPaymentAmount.CurrencyCode);
                    }
                }
            }
        }

        /// <summary>
        /// Appends the other list's entries as the same object references, with no merging by type
        /// or currency. A null argument is ignored.
        /// </summary>
        public void Add(PaymentAmounts pAmountsToAdd)
        {
            if (pAmountsToAdd == null)
            {
                return;
            }
            AddRange(pAmountsToAdd);
        }

        private PaymentAmount GetByType(DSFinVKPaymentType pType)
        {
            foreach (PaymentAmount lPaymentAmount in this)
            {
                if (lPaymentAmount.PaymentType == pType)
                {
                    return lPaymentAmount;
                }
            }

            return null;
        }

        /// <summary>
        /// Each entry is preceded by a space, so a filled list gives text that starts with a space.
        /// An empty list gives "Empty".
        /// </summary>
        public override string ToString()
        {
            string lResultString = "";
            if (Count > 0)
            {
                foreach (PaymentAmount lPaymentAmount in this)
                {
                    lResultString = lResultString + " " + lPaymentAmount;
                }
            }
            else
            {
                lResultString = lResultString + "Empty";
            }

            return lResultString;
        }

        /// <summary>
        /// Returns a new list that holds this list's own entry objects of the given type, in any
        /// currency and in their original order. Unlike GetPaymentAmountByPaymentType, it does not
        /// check the currency.
        /// </summary>
        public PaymentAmounts GetPaymentAmountsByPaymentType(DSFinVKPaymentType pPaymentType)
        {
            PaymentAmounts lResult = new PaymentAmounts();
            foreach(PaymentAmount lPaymentAmount in this)
            {
                if(lPaymentAmount.PaymentType == pPaymentType)
                {
                    lResult.Add(lPaymentAmount);
                }
            }
            return lResult;
        }

        /// <summary>
        /// Filters by type and currency together. AddOrAggregateByType takes the first result of
        /// this filter as the entry to update.
        /// </summary>
        public PaymentAmounts GetPaymentAmountByPaymentType(DSFinVKPaymentType pPaymentType, CurrencyCodes pCurrency = CurrencyCodes.EUR)
        {
            PaymentAmounts lResult = new PaymentAmounts();
            foreach (PaymentAmount lPaymentAmount in this)
            {
                if (lPaymentAmount.PaymentType == pPaymentType && lPaymentAmount.CurrencyCode== pCurrency )
                {
                    lResult.Add(lPaymentAmount);
                }
            }
            return lResult;
        }

        /// <summary>
        /// Keeps every entry whose type differs. Like the other filters, the result shares its
        /// entry objects with this list.
        /// </summary>
        public PaymentAmounts GetPaymentAmountsByExcludingPaymentType(DSFinVKPaymentType pPaymentType)
        {
            PaymentAmounts lResult = new PaymentAmounts();
            foreach (PaymentAmount lPaymentAmount in this)
            {
                if (lPaymentAmount.PaymentType != pPaymentType)
                {
                    lResult.Add(lPaymentAmount);
                }
            }
            return lResult;
        }

        public PaymentAmounts GetByCurrency(CurrencyCodes pCurrency)
        {
            PaymentAmounts lResult = new PaymentAmounts();
            foreach (PaymentAmount lPaymentAmount in this)
            {
                if (lPaymentAmount.CurrencyCode == pCurrency)
                {
                    lResult.Add(lPaymentAmount);
                }
            }
            return lResult;
        }

        /// <summary>
        /// Does the inverse of GetByCurrency: it keeps the entries in every currency except the
        /// given one.
        /// </summary>
        public PaymentAmounts GetByExcludedCurrency(CurrencyCodes pCurrency)
        {
            PaymentAmounts lResult = new PaymentAmounts();
            foreach (PaymentAmount lPaymentAmount in this)
            {
                if (lPaymentAmount.CurrencyCode != pCurrency)
                {
                    lResult.Add(lPaymentAmount);
                }
            }
            return lResult;
        }

        public void SortByCurrencyCode()
        {
            // The sorted copy is taken before Clear, because the list cannot be changed while the
            // query is still reading it. OrderBy is stable, so entries with the same currency keep
            // their relative order.
            List<PaymentAmount> lSortedList = (from lPaymentAmount in this orderby lPaymentAmount.CurrencyCode select lPaymentAmount).ToList();

            Clear();
            foreach (PaymentAmount lPaymentAmount in lSortedList)
            {
                Add(lPaymentAmount);
            }
        }

        /// <summary>
        /// Appends a new entry without aggregating, so repeated calls with the same type and
        /// currency give separate entries.
        /// </summary>
        public void Add(DSFinVKPaymentType pPaymentType, decimal pAmount, CurrencyCodes pCurrency = CurrencyCodes.EUR)
        {
            PaymentAmount lPaymentAmount = new PaymentAmount
            {
                CurrencyCode = pCurrency,
                Amount = pAmount, 
                PaymentType = pPaymentType
            };

            Add(lPaymentAmount);
        }

        public decimal GetSum()
        {
            // Adds every amount regardless of type or currency. An empty list gives 0.
            decimal lGesamtSum = 0;
            foreach (PaymentAmount lPaymentAmount in this)
            {
                lGesamtSum = lGesamtSum + lPaymentAmount.Amount;
            }
            return lGesamtSum;       
        }

        /// <summary>
        /// Compares the entries at each index, so the same entries in a different order are not
        /// equal. A null entry matches only a null entry, and other pairs use PaymentAmount.Equals.
        /// This overload is chosen only when the argument is typed as PaymentAmounts.
        /// </summary>
        public bool Equals(PaymentAmounts pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            if (Count != pOther.Count)
            {
                return false;
            }

            for (int i = 0; i < pOther.Count; i++)
            {
               
                PaymentAmount lSameValues1 = pOther[i];
                PaymentAmount lSameValues2 = this[i];

                if(lSameValues1!=null)
                {
                    if (lSameValues1.Equals(lSameValues2) == false)
                    {
                        return false;
                    }
                }
                else
                {
                    if(lSameValues2!=null)
                    {
                        return false;
                    }
                }                                
            }
            return true;
        }

        public PaymentAmounts GetAggregatedValuesByType(DSFinVKPaymentType pPaymentType)
        {
            // Builds a new list by merging all of this list's entries by type and currency. The
            // result has one entry per pairing, and each of its entries is a new object.
            PaymentAmounts lResult = new PaymentAmounts();
            lResult.AddOrAggregateByType(this);

            return lResult;
        }

        public bool ContainsForeignCurrency(CurrencyCodes pHomeCurrency)
        {
            // Returns true at the first entry whose currency differs from the home currency. An
            // empty list gives false.
            foreach(PaymentAmount lPaymentAmounts in this)
            {
                if(lPaymentAmounts.CurrencyCode!=pHomeCurrency)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
