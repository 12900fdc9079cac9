/*
 * Extension methods that turn journal model values (cash flow types, receipt positions, tax
 * classifications, receipt kinds, booleans, signature OIDs, dates, certificate bytes and enum
 * names) into the values and strings used by the DSFinVK export tables. Each method reads only its
 * arguments and returns a new value, so no state is shared and the methods can be called in any
 * order.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Helper
{
    using Audicon.CurrentVersion.Tables.Payment.Rows;
    using Audicon.CurrentVersion.Tables.Transactions.Rows;
    using Common_Journal.JournalModels.General.OriginInfo;
    using CytaNex.LogMessages.Meta;
    using System;
    using System.Collections.Generic;
    using Taxonomie.Current.Head;
    using Tables.BonPosTable.Rows;


    public static class DSFinVKConvertHelper
    {
        /// <summary>
        /// Maps each cash flow kind to a payment type. Several kinds collapse onto one target: Cash
        /// and ForeignCurrency both give Bar, while Credit, Check, Coupon and Other all give Unbar.
        /// </summary>
        public static ZahlartTyp CashflowType2ZahlartTyp(this IDEADescriptionStandard.Tables.Cashflow.CashFlowType pType)
        {
            switch (pType)
            {
                case IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Cash: return ZahlartTyp.Bar;
                case IDEADescriptionStandard.Tables.Cashflow.CashFlowType.ElectronicCash: return ZahlartTyp.ECKarte;
                case IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Credit: return ZahlartTyp.Unbar;
                case IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Unknown: return ZahlartTyp.Keine;
                case IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Check: return ZahlartTyp.Unbar;
                case IDEADescriptionStandard.Tables.Cashflow.CashFlowType.ForeignCurrency: return ZahlartTyp.Bar;
                case IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Coupon: return ZahlartTyp.Unbar;
                case IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Other: return ZahlartTyp.Unbar;
                // Only reached by a value that is not a named member, such as an integer cast to
                // the enum.
                default: throw new ArgumentOutOfRangeException(nameof(pType));
            }
        }

        /// <summary>
        /// Starts from Umsatz and overrides it only for payin/payout and charge/discount positions.
        /// Any other position type, and a null position (for which every is test is false), yields
        /// Umsatz.
        /// </summary>
        public static GVTyp PositionTypeToBusinessCase(this Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ARegistrationReceiptPosition pPosition)
        {
            var tReturn = GVTyp.Umsatz;
            if (pPosition is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ATaxableItemPosition)
            {
                tReturn = GVTyp.Umsatz;
            }
            else if (pPosition is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition.PayinPayoutPosition)
            {
                var tPayinPayoutPosition = (pPosition as Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition.PayinPayoutPosition);
                // The sign of the amount picks the direction. A zero amount is not greater than 0,
                // so it counts as Auszahlung, the same as a negative one.
                if (tPayinPayoutPosition.Amount > 0)
                {
                    tReturn = GVTyp.Einzahlung;
                }
                else
                {
                    tReturn = GVTyp.Auszahlung;
                }
            }
            else if (pPosition is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount.ChargeDiscountPosition)
            {
                var tChargePosition = (pPosition as Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount.ChargeDiscountPosition);
                // As above, a zero amount falls to Rabatt. For example, Amount 2.50 gives
                // Aufschlag, while 0 or -1 gives Rabatt.
                if (tChargePosition.Amount > 0)
                {
                    tReturn = GVTyp.Aufschlag;
                }
                else
                {
                    tReturn = GVTyp.Rabatt;
                }
            }

            return tReturn;
        }

        /// <summary>
        /// One-to-one mapping of tax classifications, except that Individual and Unknown have no
        /// target of their own and also become TaxrateNotDeterminable.
        /// </summary>
        public static General.DSFinVKTaxrateType StandardJournalTaxrateType2DSfinVKTaxtype(this CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification pTaxrateTaxrateType)
        {
            switch (pTaxrateTaxrateType)
            {
                case 
                    CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.Standard:
                    return General.DSFinVKTaxrateType.Standard;
                case 
                    CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.Lowered:
                    return General.DSFinVKTaxrateType.Lowered;
                case 
                    CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.AverageOther:
                    return General.DSFinVKTaxrateType.AverageOther;
                case 
                    CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.Average:
                    return General.DSFinVKTaxrateType.Average;
                case 
                    CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.NotTaxable:
                    return General.DSFinVKTaxrateType.NotTaxable;
                case 
                    CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.Taxfree:
                    return General.DSFinVKTaxrateType.Taxfree;
                case 
                    CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.
                    TaxrateNotDeterminable:
                    return General.DSFinVKTaxrateType.TaxrateNotDeterminable;
                case 
                    CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.Individual:
                    return General.DSFinVKTaxrateType.TaxrateNotDeterminable;
                case 
                    CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.Unknown:
                    return General.DSFinVKTaxrateType.TaxrateNotDeterminable;
                default:
                    // Unnamed enum values throw and report the offending value in the exception.
                    throw new ArgumentOutOfRangeException(nameof(pTaxrateTaxrateType), pTaxrateTaxrateType, null);
            }
        }

        /// <summary>
        /// Chooses the transaction type from the runtime receipt class and, for booking receipts,
        /// from header flags.
        /// </summary>
        public static TransactionType ReceiptType2BonTyp(this Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.AReceipt pReceipt)
        {
            // The exception is thrown without a parameter name.
            if (pReceipt == null) throw new ArgumentNullException();
            if (pReceipt is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting.DirectRegistrationReceipt ||
                pReceipt is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout.PayinPayoutReceipt || 
                pReceipt is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice.TableInvoice)
            {
                // With no header the flags cannot be read, so a booking receipt is treated as a
                // normal Beleg.
                if (pReceipt.Header != null)
                {
                    // Order of the checks matters. The training flag wins over void mode and
                    // cancellation, so a training receipt that is also voided still yields
                    // AVTraining.
                    if (pReceipt.Header.IsTrainingReceipt)
                    {
                        return TransactionType.AVTraining;
                    }
                    else if (pReceipt.Header.VoidModeActive)
                    {
                        return TransactionType.AVBelegabbruch;
                    }
                    else if ((pReceipt as Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract.CancelableReceipt).Canceled)
                    {
                        return TransactionType.AVBelegabbruch;
                    }
                }
                return TransactionType.Beleg;
            }
            else if (pReceipt is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Order.OrderReceipt ||
                     pReceipt is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance.TableBalanceReceipt)
            {
                return TransactionType.AVBestellung;
            }
            else
            {
                // Every other receipt type, including ones added later, falls back to AVSonstige.
                return TransactionType.AVSonstige;
            }
        }

        /// <summary>
        /// Only direct, order and table invoice receipts have a customer. This set differs from the
        /// booking set in ReceiptType2BonTyp: it includes OrderReceipt but not PayinPayoutReceipt.
        /// A null receipt gets Keiner.
        /// </summary>
        public static BuyerType GetBuyerTypeByReceiptType(this Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.AReceipt pReceipt)
        {
            if (pReceipt is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting.DirectRegistrationReceipt ||
                pReceipt is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Order.OrderReceipt ||
                pReceipt is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice.TableInvoice)
            {
                return Audicon.CurrentVersion.Tables.Transactions.Rows.BuyerType.Kunde;
            }
            else
            {
                return Audicon.CurrentVersion.Tables.Transactions.Rows.BuyerType.Keiner;
            }
        }

        /// <summary>
        /// Writes a flag as "1" for true and "0" for false, the numeric form used in the export
        /// columns.
        /// </summary>
        public static string BooleanToNumericString(this bool pCanceled)
        {
            if (pCanceled)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Only this single OID string is recognized, and it maps to ecdsa_plain_SHA256. Any other
        /// string, including null, reaches the NotImplementedException.
        /// </summary>
        public static SignatureAlgorithm ObjectIDToAlgo(this string pOid)
        {
            if (pOid == "1.2.840.10045.2.1")
            {
                return SignatureAlgorithm.ecdsa_plain_SHA256;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// The pattern comes from the DSFinVK format table for the requested enum value. The
        /// invariant culture keeps separators and digits the same whatever the culture of the
        /// current thread.
        /// </summary>
        public static string ToDSFinVKDate(this DateTime pDate, General.DSFinVKDateFormat pFormat)
        {
	        string tTimeFormatStr = General.DSFinVKTimeFormats.GetByEnum(pFormat);
	        return pDate.ToString(tTimeFormatStr, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Base64-encodes the certificate and splits the text into chunks of at most 1000
        /// characters, in order.
        /// </summary>
        public static List<string> CreateCertificateStrings(this byte[] pCertRawData)
        {
            ByteList tByteList = new ByteList(pCertRawData);
            string tSignatureCertBase64 = tByteList.ToBase64String();

            List<string> tReturn = new List<string>();
            string tActStr = "";
            for (int tCharIx = 0; tCharIx < tSignatureCertBase64.Length; tCharIx++)
            {
                char tCharacter = tSignatureCertBase64[tCharIx];

                // A chunk is closed just before the character at each multiple of 1000 is
                // appended. Index 0 is skipped so that an empty first chunk is never emitted. For
                // example, 2500 characters give chunks of 1000, 1000 and 500.
                if (tCharIx % 1000 == 0 && tCharIx != 0)// first time no linebreak
                {
                    tReturn.Add(tActStr);

                    tActStr = "";
                }

                tActStr += tCharacter.ToString();
            }
            // Adds the last, possibly short, chunk. With exactly 2000 characters the tail holds
            // 1000 and is added, giving two chunks. An empty Base64 string gives an empty list.
            if (!String.IsNullOrEmpty(tActStr))
            {
                tReturn.Add(tActStr);
            }

            return tReturn;
        }


        /// <summary>
        /// Enum member names cannot contain hyphens, so underscores stand in for them. For example,
        /// ecdsa_plain_SHA256 becomes "ecdsa-plain-SHA256".
        /// </summary>
        public static string EnumToString(this Enum pEnum)
        {
            return pEnum.ToString().Replace("_","-");
        }
    }
}
