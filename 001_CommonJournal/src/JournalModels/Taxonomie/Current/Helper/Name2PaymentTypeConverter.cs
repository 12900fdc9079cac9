/*
 * Maps free-text payment names to a CashFlowType by keyword and then to a PaymentTypeEnum.
 * ConvertName2PaymentType chains the two steps. Names that match no keyword, including null and
 * empty ones, end up as Bar through Unknown.
 */
using System;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType;

namespace Common_Journal.JournalModels.Taxonomie.Current.Helper
{
    public static class Name2PaymentTypeConverter
    {


        /// <summary>
        /// Same result as Name2CashflowType. It only forwards the call.
        /// </summary>
        public static CashFlowType ConvertName2CashflowType(string pName)
        {
            return Name2CashflowType(pName);
        }

        /// <summary>
        /// Case-insensitive substring match in a fixed order, so the first match wins.
        /// "Kreditkarte" contains "karte" but maps to Credit, not ElectronicCash. A name containing
        /// "bar" anywhere, such as "Barcode", maps to Cash.
        /// </summary>
        public static CashFlowType Name2CashflowType(string pTypeName)
        {
            if (string.IsNullOrEmpty(pTypeName))
            {
                return CashFlowType.Unknown;
            }

            // ToLower uses the current culture, and the keywords are all lowercase ASCII.
            var name = pTypeName.ToLower();

            // Runs first, but names that mention credit are excluded so that they reach the Credit
            // rule below. "EC-Karte" gives ElectronicCash.
            if ((name.Contains("karte") || name.Contains("card")) && !name.Contains("kredit") && !name.Contains("credit"))
            {
                return CashFlowType.ElectronicCash;
            }

            // Must come before the cash rule, because "unbar" and "bargeldlos" contain "bar" and
            // "noncash" and "cashless" contain "cash". Without this order they would map to Cash.
            if (name.Contains("unbar") || name.Contains("non-cash") || name.Contains("noncash") || name.Contains("bargeldlos") || name.Contains("cashless"))
            {
                return CashFlowType.Check;
            }

            if (name.Contains("bar") || name.Contains("cash"))
            {
                return CashFlowType.Cash;
            }

            // Reached only when no earlier rule matched, so a name holding both "credit" and
            // "cash" maps to Cash.
            if (name.Contains("credit") || name.Contains("kredit"))
            {
                return CashFlowType.Credit;
            }


            if (name.Contains("scheck") || name.Contains("check"))
            {
                return CashFlowType.Check;
            }

            return CashFlowType.Unknown;
        }

        public static PaymentTypeEnum ConvertName2PaymentType(string pName)
        {
            var type = Name2CashflowType(pName);
            return CashflowType2PaymentType(type);
        }

        /// <summary>
        /// Unknown and ForeignCurrency fall back to Bar, and Check and Coupon both map to Unbar.
        /// Any other enum value, such as an undefined cast integer, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static PaymentTypeEnum CashflowType2PaymentType(CashFlowType pAsCashflowType)
        {

            switch (pAsCashflowType)
            {
                case CashFlowType.Cash:
                    return PaymentTypeEnum.Bar;
                case CashFlowType.ElectronicCash:
                    return PaymentTypeEnum.ECKarte;
                case CashFlowType.Credit:
                    return PaymentTypeEnum.Kreditkarte;
                case CashFlowType.Unknown:
                    return PaymentTypeEnum.Bar;
                case CashFlowType.Check:
                    return PaymentTypeEnum.Unbar;
                case CashFlowType.ForeignCurrency:
                    return PaymentTypeEnum.Bar;
                case CashFlowType.Coupon:
                    return PaymentTypeEnum.Unbar;
                default:
                    throw new ArgumentOutOfRangeException(nameof(pAsCashflowType), pAsCashflowType, null);
            }
        }
    }
}
