/*
 * Collects payment elements and merges entries of the same kind instead of storing repeats.
 * AddOrAggregate looks for an existing element by cashflow type, by default also matching the
 * individual payment-type name, then adds the new amount into it or appends the new element.
 * Foreign-currency values are summed as well when both sides are foreign-currency elements.
 */
using System.Collections.Generic;

using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements
{
    public class PaymentElementList : List<PaymentElement>
    {
        /// <summary>
        /// Example: with a cash element of 10 named Tip in the list, adding cash 5 named Tip leaves
        /// one element of 15, while adding it under another name appends a second element. With
        /// pAggregateByTypeCaption false the name is ignored and the first element of that type
        /// takes the amount; the passed element itself is not stored.
        /// </summary>
        public void AddOrAggregate(PaymentElement pPaymentElement, bool pAggregateByTypeCaption = true)
        {
            PaymentElement tElement;
            if (pAggregateByTypeCaption)
            {
                tElement = GetElementByCashflowTypeAndName(pPaymentElement.CashflowType, pPaymentElement.IndividualPaymentTypeName);
            }
            else
            {
                tElement = GetElementByCashflowType(pPaymentElement.CashflowType);
            }

            if (tElement != null)
            {
                tElement.Amount += pPaymentElement.Amount;

                // Unless both are foreign-currency elements, only Amount is merged.
                if (tElement is ForeignCurrencyPaymentElement && pPaymentElement is ForeignCurrencyPaymentElement)
                {
                    var tFcPaymentElement = tElement as ForeignCurrencyPaymentElement;
                    var tPPaymentElement = pPaymentElement as ForeignCurrencyPaymentElement;

                    tFcPaymentElement.ValueForeignCurrency += tPPaymentElement.ValueForeignCurrency;
                }
            }
            else
            {
                this.Add(pPaymentElement);
            }   
        }

        /// <summary>
        /// Returns the first non-null element of that type, or null when none matches.
        /// </summary>
        private PaymentElement GetElementByCashflowType(CashFlowType pCashflowType)
        {
            foreach (var element in this)
            {
                if(element != null)
                {
                    if(element.CashflowType == pCashflowType)
                    {
                        return element;
                    }
                }
            }
            return null;
        }

        private PaymentElement GetElementByCashflowTypeAndName(CashFlowType pCashflowType, string pIndividualName)
        {
            foreach (var element in this)
            {
                if (element != null)
                {
                    // The name comparison is ordinal and case-sensitive, and two null names count
                    // as equal.
                    if (element.CashflowType == pCashflowType && element.IndividualPaymentTypeName == pIndividualName)
                    {
                        return element;
                    }
                }
            }
            return null;
        }

        public PaymentElement GetLastElement()
        {
           
            // Returns null on an empty list.
            if (this.Count > 0) return this[this.Count - 1];
            return null;
        }
    }
}
