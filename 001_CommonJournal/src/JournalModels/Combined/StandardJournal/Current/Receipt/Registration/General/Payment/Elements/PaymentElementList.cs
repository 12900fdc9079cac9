/*
 * Collects payment elements and merges a new one into a matching existing entry instead of adding
 * a duplicate. AddOrAggregate looks for the first entry with the same cashflow type, and by
 * default also the same individual type name. On a match the amounts are summed, and the foreign
 * values too when both sides are foreign currency elements; otherwise the element itself is
 * stored. The other members sum amounts by individual name, return the last entry, or find a
 * foreign element by currency name.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements
{
    /// <summary>
    /// list for all payment-elements within one payment-type (like cash)
    /// </summary>
    public class PaymentElementList : List<PaymentElement>
    {
        /// <summary>
        /// With the default flag, an element merges only into an entry with the same cashflow type
        /// and individual name; with false, the type alone decides. Without a match the incoming
        /// object itself is stored, so later merges change it in place. Example: Cash named Tips
        /// with 10, then Cash Tips with 5, leaves one entry of 15.
        /// </summary>
        public void AddOrAggregate(PaymentElement pPaymentElement, bool pAggregateByTypeCaption = true)
        {
            PaymentElement matchingElement;

            //for Foreign Currencies: All are different and must not be grouped by
            //type caption

            if (pAggregateByTypeCaption)
            {
                matchingElement = this.GetElementByCashflowTypeAndName(pPaymentElement.CashflowType, pPaymentElement.IndividualPaymentTypeName);
            }
            else
            {
                matchingElement = this.GetElementByCashflowType(pPaymentElement.CashflowType);
            }

            if (matchingElement != null)
            {
                // Amount is summed on any match, even when only one side is a foreign currency
                // element; the foreign value is added only when both are.
                matchingElement.Amount += pPaymentElement.Amount;

                if (matchingElement is ForeignCurrencyPaymentElement &&
                    pPaymentElement is ForeignCurrencyPaymentElement)
                {
                    ForeignCurrencyPaymentElement fMatcher = matchingElement as ForeignCurrencyPaymentElement;
                    ForeignCurrencyPaymentElement fPaymentElem = pPaymentElement as ForeignCurrencyPaymentElement;
                    fMatcher.ValueForeignCurrency = fMatcher.ValueForeignCurrency + fPaymentElem.ValueForeignCurrency;
                    return;
                }
            }
            else
            {
                this.Add(pPaymentElement);
            }
        }

        /// <summary>
        /// Sums Amount over every entry whose IndividualPaymentTypeName equals pName. A null name
        /// matches entries without a name, and no match gives 0.
        /// </summary>
        public decimal GetPaymentSumByIndividualName(string pName)
        {
            decimal sum = 0.0M;

            foreach (PaymentElement paymentEl in this)
            {
                if (paymentEl.IndividualPaymentTypeName == pName)
                {
                    sum += paymentEl.Amount;
                }
            }

            return sum;
        }

        /// <summary>
        /// Merges the other list's elements one at a time in its order. Where no match exists, the
        /// other list's own objects are stored here.
        /// </summary>
        public void AddOrAggregate(PaymentElementList paymentTypesElements, bool pAggregateByTypeCaption = true)
        {
            foreach (PaymentElement p in paymentTypesElements)
            {
                this.AddOrAggregate(p, pAggregateByTypeCaption);
            }
        }

        /// <summary>
        /// Returns the first non-null entry of the type, or null when there is none.
        /// </summary>
        private PaymentElement GetElementByCashflowType(CashFlowType pCashflowType)
        {
            foreach (PaymentElement e in this)
            {
                if (e != null && e.CashflowType == pCashflowType)
                {
                    return e;
                }
            }

            return null;
        }

        /// <summary>
        /// Like GetElementByCashflowType, but the individual name must also be equal, so entries of
        /// one cashflow type with different names stay apart.
        /// </summary>
        private PaymentElement GetElementByCashflowTypeAndName(CashFlowType pCashflowType, string pIndividualName)
        {
            foreach (PaymentElement e in this)
            {
                if (e != null && e.CashflowType == pCashflowType)
                {
                    //Fix für das Problem der doppelten Fremdwährungs-Cashflows:
                    if (e.IndividualPaymentTypeName == pIndividualName)
                    {
                        return e;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// this function is very much depending on the order by aggregating the paymentTypesElements
        /// may be improved chaning to "GetFirstCashElement"
        /// </summary>
        /// <returns></returns>
        public PaymentElement GetLastElement()
        {
            // An empty list gives null instead of an index error.
            if (this.Count > 0)
            {
                return this[this.Count - 1];
            }

            return null;
        }

        /// <summary>
        /// Ordinary elements are skipped. The first foreign element whose Currency.Name equals the
        /// given name is returned, otherwise null.
        /// </summary>
        public ForeignCurrencyPaymentElement GetForeignCurrencyByName(string pForeignCurrencyName)
        {
            foreach (PaymentElement e in this)
            {
                if (e is ForeignCurrencyPaymentElement)
                {
                    ForeignCurrencyPaymentElement fCurPaymentElement = e as ForeignCurrencyPaymentElement;

                    if (fCurPaymentElement.Currency.Name == pForeignCurrencyName)
                    {
                        return fCurPaymentElement;
                    }
                }
            }


            return null;
        }
    }
}
