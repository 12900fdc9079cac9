/*
 * Payment-type model for the taxonomy output, plus helpers to format dates and to map free-text
 * payment names to enums. A payment name is mapped to a CashFlowType by keyword tests and then to
 * a PaymentTypeEnum. PaymentTypes merges entries that share both type and currency, by adding
 * their amounts into one entry. For serialization, the type and currency_code strings are derived
 * from enums that are excluded from data-contract output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.PaymentType;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General
{
    public static class TaxonomieDateFormatter
    {
        /// <summary>
        /// Writes the local time and appends the local UTC offset; fields are not
        /// zero-padded, so 9:05 is written as "9:5".
        /// </summary>
        public static string DateToString(System.DateTime pDate)
        {
            var lTimeZone = TimeZone.CurrentTimeZone;

            // The offset is the one the machine's current time zone applies at pDate, so dates on
            // either side of a daylight-saving change can get different offsets.
            var lOffset= lTimeZone.GetUtcOffset(pDate);

            var lS = pDate.Year + "-" + pDate.Month + "-" + pDate.Day + "T" + pDate.Hour + ":" + pDate.Minute + ":" + pDate.Second;

            // The sign follows the offset, so "-05:00:00" gives "-05:00".
            lS += (lOffset < TimeSpan.Zero ? "-" : "+") + lOffset.Duration().ToString().Substring(0, 5);

            return lS;
        }
    }

    public static class Name2PaymentTypeConverter
    {
        public static CashFlowType ConvertName2CashflowType(string pName)
        {
            return Name2CashflowType(pName);
        }

        /// <summary>
        /// Returns Unknown for null or empty input. Otherwise it tests lower-cased keywords in a
        /// fixed order and returns the first hit.
        /// </summary>
        public static CashFlowType Name2CashflowType(string pTypeName)
        {
            if (string.IsNullOrEmpty(pTypeName))
            {
                return CashFlowType.Unknown;
            }

            var lTypeNameLow = pTypeName.ToLower();

            // Order matters: "card" is tested first, so a name such as "Cash card" maps to
            // ElectronicCash, not Cash; a credit card ("Kreditkarte") goes on to Credit.
            if ((lTypeNameLow.Contains("karte") || lTypeNameLow.Contains("card")) && !lTypeNameLow.Contains("credit") && !lTypeNameLow.Contains("kredit"))
            {
                return CashFlowType.ElectronicCash;
            }
            else if (lTypeNameLow.Contains("unbar") || lTypeNameLow.Contains("non-cash") || lTypeNameLow.Contains("noncash") || lTypeNameLow.Contains("bargeldlos") || lTypeNameLow.Contains("cashless"))
            {
                // This test must come before the plain cash test, because "unbar" contains "bar"
                // and "non-cash" and "cashless" contain "cash". For example, "Bargeldlos" gives
                // Check, not Cash.
                return CashFlowType.Check;
            }
            else if (lTypeNameLow.Contains("bar") || lTypeNameLow.Contains("cash"))
            {
                return CashFlowType.Cash;
            }
            else if (lTypeNameLow.Contains("credit") || lTypeNameLow.Contains("kredit"))
            {
                return CashFlowType.Credit;
            }
            else if (lTypeNameLow.Contains("scheck") || lTypeNameLow.Contains("check"))
            {
                // Cheques are tested last, so a name containing both "check" and "bar" or "cash"
                // maps to Check only through the non-cash test or not at all.
                return CashFlowType.Check;
            }
            
            return CashFlowType.Unknown;

        }


        /// <summary>
        /// For example, "EC-Karte" gives ElectronicCash, then ECKarte, and a name with no known
        /// keyword gives Unknown, then Bar.
        /// </summary>
        public static PaymentTypeEnum ConvertName2PaymentType(string pName)
        {
            var lCashflowEnum = Name2CashflowType(pName);
            return CashflowType2PaymentType(lCashflowEnum);
        }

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
                    // Unknown and ForeignCurrency both fall back to Bar.
                    return PaymentTypeEnum.Bar;
                case CashFlowType.Check:
                    return PaymentTypeEnum.Unbar;
                case CashFlowType.ForeignCurrency:
                    return PaymentTypeEnum.Bar;
                case CashFlowType.Coupon:
                return PaymentTypeEnum.Couponing;
            default:
                    // Any CashFlowType member not listed above throws instead of mapping.
                    throw new ArgumentOutOfRangeException("pAsCashflowType", pAsCashflowType, null);
            }
        }
    }
}

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.PaymentType
{
    [Serializable]
    public class PaymentType
    {
        /// <summary>
        /// Copies the name, currency, both amounts and the type, so the copy can be aggregated
        /// without changing the source.
        /// </summary>
        public PaymentType(PaymentType pPaymentType)
        {
            name = pPaymentType.name;
            CurrencyCodeEnum = pPaymentType.CurrencyCodeEnum;
            foreign_amount = pPaymentType.foreign_amount;
            amount = pPaymentType.amount;
            TypeAsEnum = pPaymentType.TypeAsEnum;
        }
        public PaymentType() { }

        public string name { get; set; }

        public string currency_code
        {
            get { return CurrencyCodeEnum.ToString(); }
        }

        [IgnoreDataMember]
        public Common_Journal.General.ISO.CurrencyCode CurrencyCodeEnum { get; set; }
        
        public decimal foreign_amount { get; set; }

        [DefaultValue(0)]
        public decimal amount { get; set; }

        /// <summary>
        /// The serialized type name comes from the enum through TypeToString.
        /// </summary>
        public string type
        {
            get
            {
                var lS = TypeToString(TypeAsEnum);
                return lS;
            }
        }

        /// <summary>
        /// Two members get spelled-out names with a hyphen or a dot; every other member is written
        /// as its enum name.
        /// </summary>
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
        /// Adds only the two amounts; the target keeps its own name, type and currency.
        /// </summary>
        public void Add(PaymentType pType)
        {
            foreign_amount += pType.foreign_amount;
            amount += pType.amount;
        }
    }

    /// <summary>
    /// The base constructor copies the shared fields only; ForeignCurrencyAmount and CurrencyCode
    /// keep their defaults until set.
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

    [Serializable]
    public class PaymentTypes : List<PaymentType>
    {
        /// <summary>
        /// bei Übereinstimmung von Typ und Währung wird Eintrag erweitert, ansonsten wird er hinzugefügt
        /// </summary>
        public void AddOrAggregate(PaymentType pType)
        {
            if (pType == null)
            {
                return;
            }

            var lPayment = GetPaymentType(pType);

            if (lPayment == null)
            {
                // A new entry is a copy, so the list never holds the caller's instance and merging
                // into it leaves the input unchanged.
                var lPT = new PaymentType(pType);

                Add(lPT);
            }
            else
            {
                lPayment.Add(pType);
            }
        }

        /// <summary>
        /// The key is type plus currency; for example, Bar in EUR and Bar in USD stay as separate
        /// entries.
        /// </summary>
        private PaymentType GetPaymentType(PaymentType pType)
        {
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var lPaymentType in this)
            {
                if (lPaymentType != null && lPaymentType.TypeAsEnum == pType.TypeAsEnum && lPaymentType.CurrencyCodeEnum == pType.CurrencyCodeEnum)
                {
                    return lPaymentType;
                }
            }
            return null;
        }

        public decimal GetTotalSum()
        {
            var lResult = 0.0m;
            foreach (var lType in this)
            {
                if (lType != null)
                {
                    lResult += lType.amount;
                }
            }

            return lResult;
        }


        /// <summary>
        /// Ignores currency and returns the first entry of the type, or null.
        /// </summary>
        public PaymentType GetByType(PaymentTypeEnum pType)
        {
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var lPaymentType in this)
            {
                if (lPaymentType != null && lPaymentType.TypeAsEnum == pType)
                {
                    return lPaymentType;
                }
            }
            return null;
        }

        public void AddOrAggregate(PaymentTypes pPaymentTypes)
        {
            if (pPaymentTypes != null)
            {
                foreach (var lPaymentType in pPaymentTypes)
                {
                    AddOrAggregate(lPaymentType);
                }
            }
        }

        /// <summary>
        /// Sums every entry of the given type across all currencies, null entries skipped.
        /// </summary>
        public decimal GetSumByType(PaymentTypeEnum pBar)
        {
            var lResult = 0.0m;
            
            foreach (var lPaymentType in this)
            {
                if (lPaymentType != null && lPaymentType.TypeAsEnum == pBar)
                {
                    lResult += lPaymentType.amount;
                }
            }

            return lResult;
        }

        public bool TypeExists(PaymentTypeEnum pType)
        {
            return GetByType(pType) != null;
        }
    }
}
