/*
 * Maps free-text payment names to a CashFlowType by keyword, and a CashFlowType to a
 * PaymentTypeEnum. ConvertName2PaymentType chains the two, so a name such as "EC-Karte" ends as
 * ECKarte.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.PaymentType;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General
{
    public static class Name2PaymentTypeConverter
    {
        public static CashFlowType ConvertName2CashflowType(string pName)
        {
            return Name2CashflowType(pName);
        }

        /// <summary>
        /// Matching is by substring after lowercasing, and the checks run in a fixed order.
        /// "Kreditkarte" contains "karte", but card names that also name credit are left to the
        /// Credit test, so it becomes Credit, not ElectronicCash. Moving a check changes these results.
        /// </summary>
        public static CashFlowType Name2CashflowType(string pTypeName)
        {
            if (string.IsNullOrEmpty(pTypeName))
            {
                return CashFlowType.Unknown;
            }

            var lCheck = pTypeName.ToLower();
            if ((lCheck.Contains("karte") || lCheck.Contains("card")) && !lCheck.Contains("credit") && !lCheck.Contains("kredit"))
            {
                return CashFlowType.ElectronicCash;
            }

            // Must come before the cash test: "unbar" and "cashless" contain "bar" and "cash", and
            // would otherwise become Cash.
            if (lCheck.Contains("unbar") || lCheck.Contains("non-cash") || lCheck.Contains("noncash") || lCheck.Contains("bargeldlos") || lCheck.Contains("cashless"))
            {
                return CashFlowType.Check;
            }

            // Broad match: any name containing "bar" or "cash" lands here, e.g. "Barzahlung".
            if (lCheck.Contains("bar") || lCheck.Contains("cash"))
            {
                return CashFlowType.Cash;
            }

            if (lCheck.Contains("credit") || lCheck.Contains("kredit"))
            {
                return CashFlowType.Credit;
            }

            // "Scheck" also contains "check"; either keyword gives Check. Names that match no
            // keyword, such as "Gutschein", give Unknown.
            if (lCheck.Contains("scheck") || lCheck.Contains("check"))
            {
                return CashFlowType.Check;
            }

            return CashFlowType.Unknown;
        }

        /// <summary>
        /// Example: "Scheck" gives Check, which then gives Unbar.
        /// </summary>
        public static PaymentTypeEnum ConvertName2PaymentType(string pName)
        {
            return CashflowType2PaymentType(Name2CashflowType(pName));
        }

        /// <summary>
        /// Unknown and ForeignCurrency both map to Bar, so an empty or unrecognized name ends as
        /// Bar through ConvertName2PaymentType. A value outside the listed cases throws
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
                    return PaymentTypeEnum.Couponing;
                default:
                    throw new ArgumentOutOfRangeException(nameof(pAsCashflowType), pAsCashflowType, null);
            }
        }
    }
}
