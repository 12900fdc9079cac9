using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType
{
    /// <summary>
    /// In JSON, currency_code and type are written as text from the enum properties marked
    /// IgnoreDataMember.
    /// </summary>
    [Serializable]
    public class PaymentType
    {
        /// <summary>
        /// Copy constructor; throws if pPaymentType is null.
        /// </summary>
        public PaymentType(PaymentType pPaymentType)
        {
            name = pPaymentType.name;
            CurrencyCodeEnum = pPaymentType.CurrencyCodeEnum;
            foreign_amount = pPaymentType.foreign_amount;
            amount = pPaymentType.amount;
            TypeAsEnum = pPaymentType.TypeAsEnum;
        }

        /// <summary>
        /// Empty Constructor needed for JSON Serialization!
        /// </summary>
        public PaymentType()
        {
        }

        /// <summary>
        /// Name of the Payment Type
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Currency code (only for foreign currency necessary/"")
        /// </summary>
        public string currency_code
        {
            // When unset, this is the enum's default member name, not an empty string.
            get { return CurrencyCodeEnum.ToString(); }
        }

        /// <summary>
        /// For JSON Serialization only
        /// </summary>
        [IgnoreDataMember] public CurrencyCode CurrencyCodeEnum { get; set; }

        /// <summary>
        /// Amount of foreign currency paied (only for foreign currency necessary/"")
        /// </summary>
        public decimal foreign_amount { get; set; }

        /// <summary>
        /// Amount (in domestic currency)
        /// </summary>
        [DefaultValue(0)]
        public decimal amount { get; set; }

        /// <summary>
        /// Type of the payment like ForeignCurrency, Cash, Card "e.g
        ///  cash",
        /// </summary>
        public string type
        {
            // Read-only; the text comes from TypeAsEnum.
            get { return TypeToString(TypeAsEnum); }
        }


        private static string TypeToString(PaymentTypeEnum pTypeAsEnum)
        {
            return pTypeAsEnum.ToString();
        }

        /// <summary>
        /// For JSON Serialization only
        /// </summary>
        [IgnoreDataMember] public PaymentTypeEnum TypeAsEnum { get; set; }

        /// <summary>
        /// Adds both amounts but keeps this object's name, type and currency; throws on null.
        /// </summary>
        public void Add(PaymentType pType)
        {
            foreign_amount += pType.foreign_amount;
            amount += pType.amount;
        }
    }
}
