/*
 * List of payment lines with merge, lookup and sum helpers. The merging AddOrAggregate overloads
 * keep at most one entry per type-and-currency pair. Payment.AddOrAggregate uses GetByType, which
 * ignores currency. Every lookup and sum skips null entries and returns the first match in list
 * order.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType
{
    [Serializable]
    public class PaymentTypes : List<PaymentType>
    {
        /// <summary>
        /// Null input is ignored. A new type is stored as a copy, so the caller's object is never
        /// changed later. Matching is by type and currency, so lines in different currencies with
        /// the same type stay apart.
        /// </summary>
        public void AddOrAggregate(PaymentType pType)
        {
            if (pType == null)
            {
                return;
            }

            var existingType = GetPaymentType(pType);
            if (existingType == null)
            {
                var newElement = new PaymentType(pType);
                this.Add(newElement);
            }
            else
            {
                existingType.Add(pType);
            }
        }

        /// <summary>
        /// Same lookup as GetByType, but also by currency.
        /// </summary>
        private PaymentType GetPaymentType(PaymentType pType)
        {
            foreach (var paymentType in this)
            {
                if (paymentType != null && paymentType.TypeAsEnum == pType.TypeAsEnum && paymentType.CurrencyCodeEnum == pType.CurrencyCodeEnum)
                {
                    return paymentType;
                }
            }
            return null;
        }

        /// <summary>
        /// Sums amount over all non-null entries across all currencies. An empty list gives 0.
        /// </summary>
        public decimal GetTotalSum()
        {
            decimal returnVal = 0;
            foreach (var paymentType in this)
            {
                if (paymentType != null)
                {
                    returnVal += paymentType.amount;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Returns only the first entry of this type. With Bar EUR 10 and Bar USD 5 stored, it
        /// returns the EUR entry.
        /// </summary>
        public PaymentType GetByType(PaymentTypeEnum pType)
        {
            foreach (var paymentType in this)
            {
                if (paymentType != null && paymentType.TypeAsEnum == pType)
                {
                    return paymentType;
                }
            }
            return null;
        }

        /// <summary>
        /// A null list is ignored. Null entries are dropped by the single-line overload.
        /// </summary>
        public void AddOrAggregate(PaymentTypes pPaymentTypes)
        {
            if (pPaymentTypes != null)
            {
                foreach (var paymentType in pPaymentTypes)
                {
                    AddOrAggregate(paymentType);
                }
            }
        }

        /// <summary>
        /// Unlike GetByType, this sums every entry of the type across currencies. Bar EUR 10 and
        /// Bar USD 5 give 15.
        /// </summary>
        public decimal GetSumByType(PaymentTypeEnum pBar)
        {
            decimal returnVal = 0;
            foreach (var paymentType in this)
            {
                if (paymentType != null && paymentType.TypeAsEnum == pBar)
                {
                    returnVal += paymentType.amount;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// True when at least one non-null entry has the type, in any currency.
        /// </summary>
        public bool TypeExists(PaymentTypeEnum pType)
        {
            return GetByType(pType) != null;
        }
    }
}
