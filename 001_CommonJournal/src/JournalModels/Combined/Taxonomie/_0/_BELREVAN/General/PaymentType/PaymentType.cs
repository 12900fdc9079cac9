/*
 * Payment entries for the cash statement, each holding a name, currency, amount, foreign amount
 * and payment kind, and a list that merges them. Two entries count as one when kind and currency
 * agree. Merging adds only the two amounts and keeps the stored entry's name. The list offers
 * lookups and sums by kind that ignore currency, beside ones that respect it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.PaymentType
{
    /// <summary>
    /// Its two extra properties are not set by its constructor and are not part of the base copy
    /// constructor. Any copy made through PaymentType(PaymentType), as PaymentTypes.AddOrAggregate
    /// makes, leaves them out.
    /// </summary>
    public class ForeignCurrencyPaymentType : PaymentType
    {
        public decimal ForeignCurrencyAmount { get; set; }

        public CurrencyCode CurrencyCode { get; set; }
        public ForeignCurrencyPaymentType(PaymentType pPaymentType) : base(pPaymentType)
        {
        }
    }

    [Serializable]
    public class PaymentType
    {
        /// <summary>
        /// pPaymentType must not be null. All five stored values are copied, so the copy and the
        /// original can be changed independently.
        /// </summary>
        public PaymentType(PaymentType pPaymentType)
        {
            name = pPaymentType.name;
            CurrencyCodeEnum = pPaymentType.CurrencyCodeEnum;
            foreign_amount = pPaymentType.foreign_amount;
            amount = pPaymentType.amount;
            TypeAsEnum = pPaymentType.TypeAsEnum;
        }

        public PaymentType()
        {
            //nothing to do here
        }

        public string name { get; set; }
        public string currency_code => CurrencyCodeEnum.ToString();
        [IgnoreDataMember]
        public CurrencyCode CurrencyCodeEnum { get; set; }
        public decimal foreign_amount { get; set; }
        [DefaultValue(0)]
        public decimal amount
        {
            get;
            set;
        }

        /// <summary>
        /// Text form of TypeAsEnum. TypeToString spells out labels for two values; every other
        /// value uses its enum name, e.g. "Bar".
        /// </summary>
        public string type => TypeToString(TypeAsEnum);

        private string TypeToString(PaymentTypeEnum pTypeAsEnum)
        {
            switch (pTypeAsEnum)
            {
                case PaymentTypeEnum.ECKarte:
                    return "EC-Karte";

                case PaymentTypeEnum.ElZahlungsdienstleister:
                    return "El.Zahlungsdienstleister";

                default:
                    return pTypeAsEnum.ToString();
            }
        }

        [IgnoreDataMember]
        public PaymentTypeEnum TypeAsEnum { get; set; }
        /// <summary>
        /// Adds both amounts into this entry, keeping its name, currency and kind. pType must not
        /// be null.
        /// </summary>
        public void Add(PaymentType pType)
        {
            foreign_amount += pType.foreign_amount;
            amount += pType.amount;
        }
    }

    /// <summary>
    /// A list of payment types, merged by TypeAsEnum and currency.
    /// </summary>
    [Serializable]
    public class PaymentTypes : List<PaymentType>
    {
        /// <summary>
        /// Keys on TypeAsEnum and currency, so two currencies with the same type stay apart. New
        /// entries are copies, so the caller's object is never changed.
        /// </summary>
        public void AddOrAggregate(PaymentType pType)
        {
            if (pType == null)
            {
                return;
            }

            PaymentType lExisting = GetPaymentType(pType);
            if (lExisting == null)
            {
                PaymentType lAsNew = new PaymentType(pType);
                Add(lAsNew);
                return;
            }

            // Only the stored copy changes; pType keeps its values.
            lExisting.Add(pType);
        }

        private PaymentType GetPaymentType(PaymentType pType)
        {
            foreach (var paymentType in this)
            {
                if (paymentType != null)
                {
                    if (paymentType.TypeAsEnum == pType.TypeAsEnum && paymentType.CurrencyCodeEnum == pType.CurrencyCodeEnum)
                    {
                        return paymentType;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Sums amount over all entries whatever their currency; foreign_amount is not used.
        /// </summary>
        public decimal GetTotalSum()
        {
            decimal lTotalSum = 0.0M;
            foreach (var Type in this)
            {
                if (Type != null)
                {
                    lTotalSum += Type.amount;
                }
            }

            return lTotalSum;
        }

        /// <summary>
        /// Ignores currency and returns the first match in list order, so with Bar EUR before Bar
        /// USD it returns the EUR entry.
        /// </summary>
        public PaymentType GetByType(PaymentTypeEnum pType)
        {
            foreach (var Type in this)
            {
                if (Type != null)
                {
                    if (Type.TypeAsEnum == pType)
                    {
                        return Type;
                    }
                }
            }

            return null;
        }

        public void AddOrAggregate(PaymentTypes pPaymentTypes)
        {
            if (pPaymentTypes != null)
            {
                foreach (var aPaymentType in pPaymentTypes)
                {
                    AddOrAggregate(aPaymentType);
                }
            }
        }

        /// <summary>
        /// Sums every entry of the kind across currencies: Bar EUR 10 and Bar USD 5 give 15.
        /// </summary>
        public decimal GetSumByType(PaymentTypeEnum pBar)
        {
            decimal lSum = 0.0M;
            foreach (var paymentType in this)
            {
                if (paymentType != null)
                {
                    if (paymentType.TypeAsEnum == pBar)
                    {
                        lSum += paymentType.amount;
                    }
                }
            }

            return lSum;
        }

        /// <summary>
        /// True when any entry has this kind, in any currency.
        /// </summary>
        public bool TypeExists(PaymentTypeEnum pType)
        {
            PaymentType lCheck = GetByType(pType);
            return lCheck != null;
        }
    }
}
