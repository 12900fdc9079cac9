using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper
{
    /// <summary>
    /// Maps free-text payment names to the CashFlowType enum, and from there to the taxonomy
    /// PaymentTypeEnum.
    /// </summary>
    public static class Name2PaymentTypeConverter
    {
        public static CashFlowType ConvertName2CashflowType(string pName)
        {
            return Name2CashflowType(pName);
        }

        /// <summary>
        /// Konvertiert Namen der Zahlungsart
        /// Der zurückgelieferte Name ist der zum CashflowType passende.
        /// Für uns interessante Zahlungsarten sind:
        /// - Bar
        /// - Karte
        /// - Scheck
        /// - Credit
        /// </summary>
        /// <param name="pTypeName">Name der Zahlungsart</param>
        /// <returns></returns>
        public static CashFlowType Name2CashflowType(string pTypeName)
        {
            if (string.IsNullOrEmpty(pTypeName))
            {
                return CashFlowType.Unknown;
            }

            // ToLower uses the current culture, and the matching is by substring, so "Barkarte"
            // and "Kreditkarte" both contain "karte".
            var lowerName = pTypeName.ToLower();
            // Checked first, but a name with "karte" and "kredit" (or "card" and "credit") is
            // left to the Credit check below.
            if ((lowerName.Contains("karte") || lowerName.Contains("card")) && !lowerName.Contains("kredit") && !lowerName.Contains("credit"))
            {
                return CashFlowType.ElectronicCash;
            }

            if (lowerName.Contains("unbar") || lowerName.Contains("non-cash") || lowerName.Contains("noncash") || lowerName.Contains("bargeldlos") || lowerName.Contains("cashless"))
            {
                return CashFlowType.Check;
            }

            // The substring match also fires inside other words, for example "Barcode" maps to
            // Cash.
            if (lowerName.Contains("bar") || lowerName.Contains("cash"))
            {
                return CashFlowType.Cash;
            }

            if (lowerName.Contains("credit") || lowerName.Contains("kredit"))
            {
                return CashFlowType.Credit;
            }

            if (lowerName.Contains("scheck") || lowerName.Contains("check"))
            {
                return CashFlowType.Check;
            }

            // Anything unmatched becomes Unknown, which CashflowType2PaymentType then maps to Bar.
            return CashFlowType.Unknown;
        }

        public static PaymentTypeEnum ConvertName2PaymentType(string pName)
        {
            return CashflowType2PaymentType(Name2CashflowType(pName));
        }

        /// <summary>
        /// Konvertiert den Internen Zahlungsart Typ in einen von der Taxonomie
        /// verwendeten.
        /// </summary>
        /// <param name="pAsCashflowType">Interne Zahlungsart (CashflowType)</param>
        /// <returns></returns>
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
                // Unknown and foreign currency are both reported as cash.
                case CashFlowType.Unknown:
                    return PaymentTypeEnum.Bar;
                case CashFlowType.Check:
                    return PaymentTypeEnum.Unbar;
                case CashFlowType.ForeignCurrency:
                    return PaymentTypeEnum.Bar;
                case CashFlowType.Coupon:
                    return PaymentTypeEnum.Unbar;
                // Only enum values not listed above reach this point.
                default:
                    throw new ArgumentOutOfRangeException("pAsCashflowType", pAsCashflowType, null);
            }
        }
    }
}
