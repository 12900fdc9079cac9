using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType
{
    /// <summary>
    /// Liste von Zahlungsarten.
    /// </summary>
    [Serializable]
    public class PaymentTypes : List<PaymentType>
    {
        /// <summary>
        /// Merges by TypeAsEnum and currency, so two payments of the same type in different
        /// currencies stay apart.
        /// </summary>
        public void AddOrAggregate(PaymentType pType)
        {
            if (pType == null)
            {
                return;
            }

            var foundPaymentType = GetPaymentType(pType);
            if (foundPaymentType == null)
            {
                // Adds a copy, so the caller's object is never changed by later merging.
                var newPaymentType = new PaymentType(pType);
                Add(newPaymentType);
                return;
            }

            foundPaymentType.Add(pType);
        }

        private PaymentType GetPaymentType(PaymentType pType)
        {
            foreach (var item in this)
            {
                if ((item != null) && (item.TypeAsEnum == pType.TypeAsEnum) && (item.CurrencyCodeEnum == pType.CurrencyCodeEnum))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Liefert die Gesamtsumme über alle Zahlungsarten
        /// </summary>
        public decimal GetTotalSum()
        {
            // Sums amount, in domestic currency; foreign_amount is left out.
            decimal sum = 0;
            foreach (var item in this)
            {
                if (item != null)
                {
                    sum += item.amount;
                }
            }
            return sum;
        }

        /// <summary>
        /// Holt eine PaymentType anhand ihres Typs heraus.
        /// </summary>
        /// <param name="pType"></param>
        /// <returns></returns>
        public PaymentType GetByType(PaymentTypeEnum pType)
        {
            foreach (var item in this)
            {
                if ((item != null) && (item.TypeAsEnum == pType))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Fügt die übergebenen Payment Types hinzu wenn es sie noch nicht gibt.
        /// Ansonsten werden die bereits vorhandenen upgedatet.
        /// </summary>
        /// <param name="pPaymentTypes"></param>
        public void AddOrAggregate(PaymentTypes pPaymentTypes)
        {
            // A null list does nothing.
            if (pPaymentTypes != null)
            {
                foreach (var item in pPaymentTypes)
                {
                    AddOrAggregate(item);
                }
            }
        }

        /// <summary>
        /// Gibt die Summe der Zahlungsart zurück die dem angegebenen
        /// Typ entspricht.
        /// </summary>
        /// <param name="pBar"></param>
        /// <returns></returns>
        public decimal GetSumByType(PaymentTypeEnum pBar)
        {
            // Adds up every entry of this type, so it still gives the correct total if entries
            // were added directly with List.Add.
            decimal retVal = 0;
            foreach (var item in this)
            {
                if ((item != null) && (item.TypeAsEnum == pBar))
                {
                    retVal += item.amount;
                }
            }

            return retVal;
        }

        public bool TypeExists(PaymentTypeEnum pType)
        {
            return (GetByType(pType) != null);
        }
    }
}
