/*
 * One payment line with a type, a currency, an amount and a foreign amount. The enums hold the
 * real values, and the string members currency_code and type are read-only renderings of them for
 * serialization. Add merges another line by summing both amounts, which is what the PaymentTypes
 * merges rely on. The copy constructor dereferences its argument, so it throws on null.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType
{
    [Serializable]
    public class PaymentType
    {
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

        }

        public string name { get; set; }

        public string currency_code { get { return CurrencyCodeEnum.ToString(); } }
        [IgnoreDataMember]
        public CurrencyCode CurrencyCodeEnum { get; set; }

        public decimal foreign_amount { get; set; }

        [DefaultValue(0)]
        public decimal amount { get; set; }

        public string type { get { return TypeToString(TypeAsEnum);} }

        private static string TypeToString(PaymentTypeEnum pTypeAsEnum)
        {
            string returnVal = pTypeAsEnum.ToString();
            return returnVal;
        }

        [IgnoreDataMember]
        public PaymentTypeEnum TypeAsEnum { get; set; }

        /// <summary>
        /// Only the two amounts change. Name, currency and type keep this line's values, even when
        /// the added line differs.
        /// </summary>
        public void Add(PaymentType pType)
        {
            foreign_amount += pType.foreign_amount;
            amount += pType.amount;
        }
    }

    /// <summary>
    /// The base copy constructor fills the inherited members only. ForeignCurrencyAmount and
    /// CurrencyCode stay at their defaults and are separate from foreign_amount and
    /// CurrencyCodeEnum.
    /// </summary>
    public class ForeignCurrencyPaymentType : PaymentType
    {
        public decimal ForeignCurrencyAmount { get; set; }
        public CurrencyCode CurrencyCode { get; set; }

        public ForeignCurrencyPaymentType(PaymentType pPaymentType)
            : base(pPaymentType)
        {
          
        }
    }
}
