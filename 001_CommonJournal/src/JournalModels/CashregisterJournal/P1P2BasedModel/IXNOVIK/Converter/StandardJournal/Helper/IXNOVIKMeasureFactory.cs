/*
 * Turns cash register journal records into measure objects of the standard report model. Each
 * record is a measure label followed by either an amount or a counter and an amount. The
 * record-based entry point checks and reads those fields, skips records that carry nothing, and
 * passes the label, amount and count to the string matcher. The string matcher compares the label
 * against fixed register labels and builds the matching measure. A second factory builds measures
 * from a content-type enum and two numbers instead of a label. No state is shared between calls;
 * each string match builds its own domestic EUR currency object.
 */
using System;
using Common_Journal.General;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.GrandTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Special;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Helper
{
    /// <summary>
    /// Zuordnung Measure zu finanziellen Measure
    /// </summary>
    public static class IXNOVIKMeasureFactory
    {
        /// <summary>
        /// Reads one record and returns its measure, or null when the record has too few fields, an
        /// empty label, only zero values, an unsupported field count, or a label the string matcher
        /// does not map. For example, a record with fields "MWST S1", 5 and 12.34 becomes a
        /// tax-amount measure with count 5, amount 12.34 and TaxID 1.
        /// </summary>
        public static AMeasure IXNOVIKToFinancialReportMeasure(P1P2BasedRecord pRecord)
        {
            // A null record or null content throws, so callers must not pass half-built records;
            // every other unusable record gives null instead.
            if (pRecord == null)
            {
                throw new ArgumentNullException();
            }

            if (pRecord.Content == null)
            {
                throw new ArgumentException("Content is null");
            }

            RecordContent lContent = pRecord.Content;
            // At least a label and one number are needed, so a record with zero or one field
            // yields no measure.
            if (lContent.Count < 2)
            {
                return null;
            }

            AMeasure newMeasure = null;
            // Field 0 always holds the label. A null or empty label returns here, which keeps null
            // away from the Contains calls in CreateMeasureByString.
            string measureName = lContent.GetContentAsString(0);
            if (string.IsNullOrEmpty(measureName))
            {
                return null;
            }

            // The three-field layout is label, counter and amount.
            if (lContent.Count == 3)
            {
                int counter = lContent.GetContentAsInt(1);
                decimal amount = lContent.GetContentAsDecimal(2);

                // The record is dropped only when both the counter and the amount are zero. A
                // counter of 3 with amount 0, or a counter of 0 with amount 9.99, still produces a
                // measure.
                if ((counter == 0) && (amount == 0m))
                {
                    return null;
                }

                newMeasure = CreateMeasureByString(measureName, amount, counter);
            }
            else if (lContent.Count == 2)
            {
                // The two-field layout is label and amount, with no counter.
                decimal sum = lContent.GetContentAsDecimal(1);
                if (sum == 0m)
                {
                    return null;
                }

                // The count parameter keeps its default of 0 here, so "~G~T" with 1000 becomes
                // GrandTotalMeasure(0, 1000).
                newMeasure = CreateMeasureByString(measureName, sum);
            }

            // With four or more fields neither branch runs, so newMeasure is still null here.
            return newMeasure;
        }

        /// <summary>
        /// Maps a register label to a measure built from pCount and pAmount. Matching uses exact,
        /// case-sensitive string equality, so spacing and dashes must match the register text.
        /// Labels that nobody maps, and the four "EXCL STEUER" labels, return null. A null
        /// pMeasureName reaches the Contains checks and throws NullReferenceException, so callers
        /// must pass a non-null label.
        /// </summary>
        public static AMeasure CreateMeasureByString(string pMeasureName, decimal pAmount, int pCount = 0)
        {
            // This object is created fresh on each call and is the domestic currency for
            // cash-in-drawer, pay-in, payout, change and foreign-currency measures. Changing the
            // home currency means changing it here.
            var hlDomesticDefaultCurrency = new Currency() {CurrencyCode = CurrencyCode.EUR, IsDomestic = true, Name = "EURO"};
            AMeasure newMeasure = null;

            // Several register spellings map to one measure. For example, "MWST SATZ1", "MWST S1"
            // and "STEUER 1" all give a tax-amount measure for TaxID 1. The digit in the label
            // selects TaxID 1 to 4.
            if (pMeasureName == "MWST SATZ1" || pMeasureName == "MWST S1" || pMeasureName == "STEUER 1")
            {
                newMeasure = new SingleTaxrateTaxAmountMeasure(pCount, pAmount) {TaxID = 1};
            }
            else if (pMeasureName == "MWST SATZ2" || pMeasureName == "MWST S2" || pMeasureName == "STEUER 2")
            {
                newMeasure = new SingleTaxrateTaxAmountMeasure(pCount, pAmount) {TaxID = 2};
            }
            else if (pMeasureName == "MWST SATZ3" || pMeasureName == "MWST S3" || pMeasureName == "STEUER 3")
            {
                newMeasure = new SingleTaxrateTaxAmountMeasure(pCount, pAmount) {TaxID = 3};
            }
            else if (pMeasureName == "MWST SATZ4" || pMeasureName == "MWST S4" || pMeasureName == "STEUER 4")
            {
                newMeasure = new SingleTaxrateTaxAmountMeasure(pCount, pAmount) {TaxID = 4};
            }
            else if(pMeasureName == "VERST.o.ST1" || pMeasureName == "NETTO S1")
            {
                // Net-amount labels come as "VERST.o.ST" or "NETTO S" plus the rate digit. They
                // map to a net measure with that TaxID.
                newMeasure = new SingleTaxrateNetAmountMeasure(pCount, pAmount) {TaxID = 1};
            }
            else if(pMeasureName == "VERST.o.ST2" || pMeasureName == "NETTO S2")
            {
                newMeasure = new SingleTaxrateNetAmountMeasure(pCount, pAmount) {TaxID = 2};
            }
            else if(pMeasureName == "VERST.o.ST3" || pMeasureName == "NETTO S3")
            {
                newMeasure = new SingleTaxrateNetAmountMeasure(pCount, pAmount) {TaxID = 3};
            }
            else if(pMeasureName == "VERST.o.ST4" || pMeasureName == "NETTO S4")
            {
                newMeasure = new SingleTaxrateNetAmountMeasure(pCount, pAmount) {TaxID = 4};
            }
            else if(pMeasureName == "VERST.m.ST1" || pMeasureName == "BRUTTO S1" || pMeasureName == "BRUTTO 1")
            {
                // Gross-amount labels come in three spellings per rate. They map to a gross
                // measure with TaxID 1 to 4.
                newMeasure = new SingleTaxrateGrossAmountMeasure(pCount, pAmount) {TaxID = 1};
            }
            else if(pMeasureName == "VERST.m.ST2" || pMeasureName == "BRUTTO S2" || pMeasureName == "BRUTTO 2")
            {
                newMeasure = new SingleTaxrateGrossAmountMeasure(pCount, pAmount) {TaxID = 2};
            }
            else if(pMeasureName == "VERST.m.ST3" || pMeasureName == "BRUTTO S3" || pMeasureName == "BRUTTO 3")
            {
                newMeasure = new SingleTaxrateGrossAmountMeasure(pCount, pAmount) {TaxID = 3};
            }
            else if(pMeasureName == "VERST.m.ST4" || pMeasureName == "BRUTTO S4" || pMeasureName == "BRUTTO 4")
            {
                newMeasure = new SingleTaxrateGrossAmountMeasure(pCount, pAmount) {TaxID = 4};
            }
            else if(pMeasureName == "TL-MWST" || pMeasureName == "MWST")
            {
                // The next branches map report-wide totals: tax, turnover without and with tax,
                // net, cancellations and gross.
                newMeasure = new TaxAmountMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "TAX_TL_O" || pMeasureName == "TL-Netto")
            {
                newMeasure = new TurnoverExclusiveTaxesMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "TAX_TL_M" || pMeasureName == "TL-Brutto")
            {
                newMeasure = new TurnoverInclusiveTaxesMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "NET" || pMeasureName == "~N~S OHNE ST" || pMeasureName == "NETTO")
            {
                newMeasure = new NetTotalMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "TL-STORNO")
            {
                // "TL-STORNO" and, further down, "TTL STORNE" both build AllCancelMeasure. Either
                // spelling feeds the same total.
                newMeasure = new AllCancelMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "GROSS" || pMeasureName == "~G~R~O~S~S" || pMeasureName == "BRUTTO")
            {
                newMeasure = new GrossTotalMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "BAR-IN-LAD" || pMeasureName == "BAR IN LADE")
            {
                // Only cash in the drawer gets the domestic currency object. The other
                // drawer-state labels use the generic measure with a cash-flow type.
                newMeasure = new CashInDrawerMeasure(hlDomesticDefaultCurrency, pCount, pAmount);
            }
            else if(pMeasureName == "SCHECK I LAD" || pMeasureName == "SCHECK-I-L")
            {
                // The generic drawer-state measure stores the raw label as its name, and the
                // CashFlowType tells the kinds apart. The two cheque spellings share Check.
                newMeasure = new GenericDrawerStateMeasure(pMeasureName, CashFlowType.Check, pCount, pAmount);
            }
            else if(pMeasureName == "KARTE I LADE" )
            {
                newMeasure = new GenericDrawerStateMeasure(pMeasureName, CashFlowType.ElectronicCash, pCount, pAmount);
            }
            else if(pMeasureName == "COUPON I LAD")
            {
                // The initializer writes the same count and amount that the constructor arguments
                // already carry.
                newMeasure = new GenericDrawerStateMeasure(pMeasureName, CashFlowType.Coupon, pCount, pAmount)
                {
                    CounterReceiptLevel = pCount,
                    Value = pAmount
                };
            }
            else if(pMeasureName == "RECHNG-I-L")
            {
                newMeasure = new GenericDrawerStateMeasure(pMeasureName, CashFlowType.Credit, pCount, pAmount);
            }
            else if (pMeasureName.Contains("KREDIT") && pMeasureName.Contains("I L"))
            {
                // Any label containing both "KREDIT" and "I L" lands here as credit in the drawer.
                // Because this test comes before the "TL-KREDIT" and general "KREDIT" branches, a
                // drawer label is never treated as a credit payment.
                newMeasure = new GenericDrawerStateMeasure(pMeasureName, CashFlowType.Credit, pCount, pAmount);
            }
            else if(pMeasureName == "TL-NULLBON")
            {
                // For "TL-NULLBON" the amount field is taken as the count and cut to an int, and
                // the amount is set to zero. A value of 3 becomes NoSaleMeasure(3, 0.0m).
                newMeasure = new NoSaleMeasure((int)pAmount, 0.0m);
            }
            else if(pMeasureName == "~G~T")
            {
                // "~G~T" is the grand total. The net and negative grand totals have their own
                // labels further down.
                newMeasure = new GrandTotalMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "TL-RUCKNAH")
            {
                newMeasure = new ReturnMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "TL-KARTE")
            {
                // "TL-" payment totals use the generic payment measure, with the label as name and
                // the cash-flow type as the payment kind.
                newMeasure = new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.ElectronicCash, pCount, pAmount);
            }
            else if(pMeasureName == "TL-KREDIT")
            {
                newMeasure = new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Credit, pCount, pAmount);
            }
            else if(pMeasureName == "TL-BARGELD")
            {
                newMeasure = new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Cash, pCount, pAmount);
            }
            else if(pMeasureName == "TL-SCHECK")
            {
                newMeasure = new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Check, pCount, pAmount);
            }
            else if(pMeasureName == "KARTE-I-L")
            {
                newMeasure = new GenericDrawerStateMeasure(pMeasureName, CashFlowType.ElectronicCash, pCount, pAmount);
            }
            else if(pMeasureName == "TL-AUSZAHL")
            {
                // "TL-AUSZAHL" and "AUSZAHLUNG" both build a payout in the domestic currency and
                // keep their own label as name.
                newMeasure = new PayoutMeasure(hlDomesticDefaultCurrency, pMeasureName, pCount, pAmount);
            }
            else if(pMeasureName == "TL-RABATT")
            {
                newMeasure = new TotalChargeDiscountMesaure(pCount, pAmount);
            }
            else if (pMeasureName == "ZWS (+/-)1")
            {
                // The discount branches return at once and set the scope (sum or item) and value
                // type (absolute or percent) in the initializer. The trailing 1 or 2 in the label
                // becomes the third constructor argument.
                return new ChargeDiscountMeasure(pCount, pAmount, 1)
                {
                    Scope = ChargeDiscountScope.Sum,
                    ValueType = ChargeDiscountValueType.Absolute
                };
            }
            else if (pMeasureName == "ZWS (+/-)2")
            {
                return new ChargeDiscountMeasure(pCount, pAmount, 2)
                {
                    Scope = ChargeDiscountScope.Sum,
                    ValueType = ChargeDiscountValueType.Absolute
                };
            }
            else if (pMeasureName == "ZWS %1")
            {
                // A "%" in the label selects Percent, and "(+/-)" selects Absolute.
                return new ChargeDiscountMeasure(pCount, pAmount, 1)
                {
                    Scope = ChargeDiscountScope.Sum,
                    ValueType = ChargeDiscountValueType.Percent
                };
            }
            else if (pMeasureName == "ZWS %2")
            {
                return new ChargeDiscountMeasure(pCount, pAmount, 2)
                {
                    Scope = ChargeDiscountScope.Sum,
                    ValueType = ChargeDiscountValueType.Percent
                };
            }
            else if (pMeasureName == "POSTEN(+/-)1")
            {
                // "POSTEN" labels work the same as the "ZWS" labels but with Item scope instead of
                // Sum scope.
                return new ChargeDiscountMeasure(pCount, pAmount, 1)
                {
                    Scope = ChargeDiscountScope.Item,
                    ValueType = ChargeDiscountValueType.Absolute
                };
            }
            else if (pMeasureName == "POSTEN(+/-)2")
            {
                return new ChargeDiscountMeasure(pCount, pAmount, 2)
                {
                    Scope = ChargeDiscountScope.Item,
                    ValueType = ChargeDiscountValueType.Absolute
                };
            }
            else if (pMeasureName == "POSTEN%1")
            {
                return new ChargeDiscountMeasure(pCount, pAmount, 1)
                {
                    Scope = ChargeDiscountScope.Item,
                    ValueType = ChargeDiscountValueType.Percent
                };
            }
            else if (pMeasureName == "POSTEN%2")
            {
                return new ChargeDiscountMeasure(pCount, pAmount, 2)
                {
                    Scope = ChargeDiscountScope.Item,
                    ValueType = ChargeDiscountValueType.Percent
                };
            }
            else if(pMeasureName == "~N~E~T  ~G~T")
            {
                // "~N~E~T  ~G~T" has two spaces between its parts and must match exactly.
                newMeasure = new NetGrandTotalMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "STORNO KORR")
            {
                // Cancellations are split into instant cancels, receipt cancels and the total of
                // all cancels.
                newMeasure = new InstantCancelMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "B STORNO TTL")
            {
                newMeasure = new ReceiptCancelMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "TTL STORNE")
            {
                newMeasure = new AllCancelMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "NEGATIV GT")
            {
                newMeasure = new NegativeGrandTotalMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "~N~S MIT ST")
            {
                newMeasure = new NetSalesTotalMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "EXCL STEUER1")
            {
                //do nothing
                return newMeasure;
            }
            else if(pMeasureName == "EXCL STEUER2")
            {
                //do nothing
                return newMeasure;
            }
            else if(pMeasureName == "EXCL STEUER3")
            {
                //do nothing
                return newMeasure;
            }
            else if(pMeasureName == "EXCL STEUER4")
            {
                //do nothing
                return newMeasure;
            }
            else if(pMeasureName == "OFF TISCHE")
            {
                // From here on every branch returns directly. The "EXCL STEUER" branches above
                // return the still-null newMeasure, so those labels give no measure by design.
                return new OpenTablesMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "NEGATIV TTL")
            {
                return new NegativeTotalMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "HASH WGR")
            {
                // A "-" prefix selects the negative form: "HASH WGR" and "-HASH WGR" are separate
                // sales-neutral department measures, and "- WGR" is the negative department
                // turnover.
                return new SalesNeutralDepartmentMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "-HASH WGR")
            {
                return new SalesNeutralNegativeDepartmentMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "- WGR")
            {
                return new NegativeDepartmentMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "RÜCKNAHME")
            {
                // "RÜCKNAHME" builds the same ReturnMeasure as "TL-RUCKNAH" above.
                return new ReturnMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "KEIN VERKAUF")
            {
                // Unlike "TL-NULLBON", this label keeps the record's count and amount as they are.
                return new NoSaleMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "EINZAHLUNG")
            {
                // Pay-in, payout, change-in and change-out all take the domestic currency and the
                // label as name.
                return new PayinMeasure(hlDomesticDefaultCurrency, pMeasureName, pCount, pAmount);
            }
            else if(pMeasureName == "AUSZAHLUNG")
            {
                return new PayoutMeasure(hlDomesticDefaultCurrency, pMeasureName, pCount, pAmount);
            }
            else if(pMeasureName == "WECHSELGELD")
            {
                // "WECHSELGELD" maps to ChangeInMeasure and "ENTNAHME" to ChangeOutMeasure.
                return new ChangeInMeasure(hlDomesticDefaultCurrency, pMeasureName, pCount, pAmount);
            }
            else if(pMeasureName == "ENTNAHME")
            {
                return new ChangeOutMeasure(hlDomesticDefaultCurrency, pMeasureName, pCount, pAmount);
            }
            else if(pMeasureName == "TIP")
            {
                return new TipPaymentMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "EU.RUND")
            {
                return new RoundingDifferenceMeasure(pCount, pAmount);
            }
            else if(pMeasureName == "BAR")
            {
                // Bare payment labels without the "TL-" prefix also map to the generic payment
                // measure with their cash-flow type.
                return new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Cash, pCount, pAmount);
            }
            else if(pMeasureName == "SCHECK")
            {
                return new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Check, pCount, pAmount);
            }
            else if(pMeasureName == "KARTE")
            {
                return new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.ElectronicCash, pCount, pAmount);
            }
            else if(pMeasureName == "COUPON")
            {
                return new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Coupon, pCount, pAmount);
            }
            else if(pMeasureName == "MEDIA TOTAL")
            {
                // "MEDIA TOTAL" maps to the total value of the drawer over all media.
                return new TotalDrawerValueMeasure(pCount, pAmount);
            }
            else if(pMeasureName.Contains("WÄHRUNG") || pMeasureName.Contains("FW"))
            {
                // This branch catches any label not matched above that contains "WÄHRUNG" or "FW".
                // The currency number is what is left after removing those words.
                int hlCurrencyCode = 0;
                try
                {
                    // int.Parse allows surrounding whitespace, so "FW 3" leaves " 3" and gives 3,
                    // and "WÄHRUNG2" gives 2.
                    hlCurrencyCode = int.Parse(pMeasureName.Replace("WÄHRUNG", "")
                                                           .Replace("FW", ""));
                }
                catch(Exception)
                {
                    // A label with no usable number, such as plain "FW" (parsing an empty string),
                    // or a number too large for an int, falls back to currency ID 0 instead of
                    // failing.
                    hlCurrencyCode = 0;
                }

                // The foreign currency is built from the domestic one, keeps the full label as its
                // name, and has CurrencyCode Unknown. The record amount goes into
                // AmountForeignCurrency, and 0.0m is passed as the measure's third constructor
                // argument.
                var hlNewMeasure = new ForeignCurrencyInDrawerMeasure(new ForeignCurrency(hlDomesticDefaultCurrency)
                {
                    CurrencyID = hlCurrencyCode,
                        Name = pMeasureName,
                        AmountForeignCurrency = pAmount,
                        CurrencyCode = CurrencyCode.Unknown
                }, pCount, 0.0m);
                // The amount is also stored on the measure as AmountInForeignCurrency, so it is
                // held both on the currency and on the measure.
                hlNewMeasure.AmountInForeignCurrency = pAmount;

                return hlNewMeasure;
            }
            else if(pMeasureName.Contains("KREDIT"))
            {
                int hlCurrencyCode = 0;
                try
                {
                    hlCurrencyCode = int.Parse(pMeasureName.Replace("KREDIT", ""));
                }
                catch(Exception)
                {
                    hlCurrencyCode = 0;
                }

                // Any label with "KREDIT" that was not matched earlier becomes a credit payment
                // named by the full label, for example "KREDIT2".
                return new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Credit, pCount, pAmount);
            }
            else if(pMeasureName == "LÖSCHEN")
            {
                // Counter-only measures (delete, guests, power off/on) keep the count and pass a
                // zero amount, whatever the record carried.
                return new DeleteCounterMeasure(pCount, 0.0m);
            }
            else if(pMeasureName == "~G~Ä~S~T~E")
            {
                return new GuestCounterMeasure(pCount, 0.0m);
            }
            else if(pMeasureName == "POWER AUS/AN")
            {
                return new PowerOnOffCounterMeasure(pCount, 0.0m);
            }
            else if (pMeasureName == "TL-EINZAHL")
            {
                // "TL-EINZAHL" builds the same pay-in measure as "EINZAHLUNG".
                return new PayinMeasure(hlDomesticDefaultCurrency, pMeasureName, pCount, pAmount);
            }
            // Unknown
            else
            {
                System.Console.WriteLine();
            }
            // Reached by the assignment branches above and by any unmapped label, for which
            // newMeasure is still null.
            return newMeasure;
        }

        /// <summary>
        /// Tells whether a record carries a non-zero number. It uses field 1 of a two-field record
        /// and field 2 of a three-field record, which is the amount position in each layout. A null
        /// record, empty content or any other field count gives false. The amount is read as a
        /// decimal, so a fractional amount such as 0.50 counts as a value.
        /// </summary>
        public static bool MeasureHasValue(P1P2BasedRecord pRecord)
        {
            // This stays 0 for a null record, empty content or any field count other than 2 or 3,
            // so those records give false.
            decimal hlCounterValue = 0;

            if (pRecord != null &&
                pRecord.Content != null &&
                pRecord.Content.Count > 0)
            {
                if (pRecord.Content.Count == 2)
                {
                    hlCounterValue = pRecord.Content.GetContentAsDecimal(1);
                }
                else if (pRecord.Content.Count == 3)
                {
                    hlCounterValue = pRecord.Content.GetContentAsDecimal(2);
                }
            }

            // The counter of a three-field record is not checked. So a record with count 3 and
            // amount 0 gives false here, even though IXNOVIKToFinancialReportMeasure still builds
            // a measure from it.
            return hlCounterValue != 0;
        }

        /// <summary>
        /// Builds a measure from a content-type enum instead of a label. pValue1 is the amount and
        /// pValue2 is a count that is cut to an int where it is used, so 2.9 becomes 2. pName is
        /// used only by the payment, drawer-state and foreign-currency-in-drawer branches. An
        /// unmapped type throws ArgumentOutOfRangeException rather than returning null.
        /// </summary>
        public static AMeasure CreateMeasureByType(P2ContentType pType, decimal pValue1,decimal pValue2, string pName = "")
        {
            AMeasure newMeasure;

            if (pType == P2ContentType.GrossMeasureTax1)
            {
                // Gross measures per rate take the count from pValue2, the amount from pValue1,
                // the tax ID 1 to 4, and a trailing 0.
                newMeasure = new SingleTaxrateGrossAmountMeasure((int) pValue2, pValue1, 1, 0);
            }
            else if (pType == P2ContentType.GrossMeasureTax2)
            {
                newMeasure = new SingleTaxrateGrossAmountMeasure((int) pValue2, pValue1, 2, 0);
            }
            else if (pType == P2ContentType.GrossMeasureTax3)
            {
                newMeasure = new SingleTaxrateGrossAmountMeasure((int) pValue2, pValue1, 3, 0);
            }
            else if (pType == P2ContentType.GrossMeasureTax4)
            {
                newMeasure = new SingleTaxrateGrossAmountMeasure((int) pValue2, pValue1, 4, 0);
            }
            else if (pType == P2ContentType.TotalGrossMeasure)
            {
                // Measures built with no arguments get their amount only from the Value assignment
                // at the end of the method.
                newMeasure = new GrossMeasure();
            }
            else if (pType == P2ContentType.TaxAmountMeasureTax1)
            {
                // Tax-amount measures per rate pass the rate number 1 to 4 as the first argument
                // with pValue1, and pValue2 is not used.
                newMeasure = new SingleTaxrateTaxAmountMeasure(1, pValue1);
            }
            else if (pType == P2ContentType.TaxAmountMeasureTax2)
            {
                newMeasure = new SingleTaxrateTaxAmountMeasure(2, pValue1);
            }
            else if (pType == P2ContentType.TaxAmountMeasureTax3)
            {
                newMeasure = new SingleTaxrateTaxAmountMeasure(3, pValue1);
            }
            else if (pType == P2ContentType.TaxAmountMeasureTax4)
            {
                newMeasure = new SingleTaxrateTaxAmountMeasure(4, pValue1);
            }
            else if (pType == P2ContentType.NetAmountMesaureTax1)
            {
                // Net-amount measures follow the same pattern as the tax-amount branches: rate
                // number first, pValue1 second, pValue2 unused.
                newMeasure = new SingleTaxrateNetAmountMeasure(1, pValue1);
            }
            else if (pType == P2ContentType.NetAmountMesaureTax2)
            {
                newMeasure = new SingleTaxrateNetAmountMeasure(2, pValue1);
            }
            else if (pType == P2ContentType.NetAmountMesaureTax3)
            {
                newMeasure = new SingleTaxrateNetAmountMeasure(3, pValue1);
            }
            else if (pType == P2ContentType.NetAmountMesaureTax4)
            {
                newMeasure = new SingleTaxrateNetAmountMeasure(4, pValue1);
            }
            else if (pType == P2ContentType.TotalTaxAmount)
            {
                newMeasure = new TaxAmountMeasure();
            }
            else if (pType == P2ContentType.TotalNetAmountMeasure)
            {
                newMeasure = new NetTotalMeasure();
            }
            else if (pType == P2ContentType.TaxFreeMeasure)
            {
                // Tax-free turnover is a gross measure with zero for both the first and the tax-ID
                // arguments.
                newMeasure = new SingleTaxrateGrossAmountMeasure(0, pValue1, 0, 0);
            }
            else if (pType == P2ContentType.AbsoluteChargeDiscountOnSum)
            {
                // The four charge/discount types differ only in Scope (Sum or Item) and ValueType
                // (Absolute or Percent), and pValue1 is the discount value.
                newMeasure = new ChargeDiscountMeasure()
                {
                    ChargeDiscountValue = pValue1,
                    Scope = ChargeDiscountScope.Sum,
                    ValueType = ChargeDiscountValueType.Absolute
                };
            }
            else if (pType == P2ContentType.PercentualChargeDiscountOnSum)
            {
                newMeasure = new ChargeDiscountMeasure()
                {
                    ChargeDiscountValue = pValue1,
                    Scope = ChargeDiscountScope.Sum,
                    ValueType = ChargeDiscountValueType.Percent
                };
            }
            else if (pType == P2ContentType.AbsoluteChargeDiscountOnItem)
            {
                newMeasure = new ChargeDiscountMeasure()
                {
                    ChargeDiscountValue = pValue1,
                    Scope = ChargeDiscountScope.Item,
                    ValueType = ChargeDiscountValueType.Absolute
                };
            }
            else if (pType == P2ContentType.PercentualChargeDiscountOnItem)
            {
                newMeasure = new ChargeDiscountMeasure()
                {
                    ChargeDiscountValue = pValue1,
                    Scope = ChargeDiscountScope.Item,
                    ValueType = ChargeDiscountValueType.Percent
                };
            }
            else if (pType == P2ContentType.OpenTableMeasure)
            {
                newMeasure = new OpenTablesMeasure();
            }
            else if (pType == P2ContentType.NegativeTurnoverMeasure)
            {
                newMeasure = new NegativeTotalMeasure();
            }
            else if (pType == P2ContentType.RowCancelMeasure)
            {
                newMeasure = new PositionCancelMeasure();
            }
            else if (pType == P2ContentType.ReturnAmountMeasure)
            {
                newMeasure = new ReturnMeasure();
            }
            else if (pType == P2ContentType.NoSalesMeasure)
            {
                newMeasure = new NoSaleMeasure();
            }
            else if(pType == P2ContentType.PayInMeasure)
            {
                newMeasure = new PayinMeasure();
            }
            else if(pType == P2ContentType.PayoutMeasure)
            {
                newMeasure = new PayoutMeasure();
            }
            else if(pType == P2ContentType.PickUpMeasure)
            {
                // A pick-up is a payout with no currency, the fixed name "Abschöpfung", count 0
                // and pValue1 as the amount.
                newMeasure = new PayoutMeasure((Currency)null, "Abschöpfung", 0, pValue1);
            }
            else if(pType == P2ContentType.TipMeasure)
            {
                newMeasure = new TipPaymentMeasure();
            }
            else if(pType == P2ContentType.RoundingDifferenceMeasure)
            {
                newMeasure = new RoundingDifferenceMeasure();
            }
            else if(pType == P2ContentType.CashSalesMeasure)
            {
                // Payment types use the generic payment measure with pName as the label and the
                // CashFlowType as the payment kind.
                newMeasure = new GenericPaymentTypeMeasure(pName, CashFlowType.Cash, (int)pValue2, pValue1);
            }
            else if(pType == P2ContentType.ChecksPaidMeasure)
            {
                newMeasure = new GenericPaymentTypeMeasure(pName, CashFlowType.Check, (int)pValue2, pValue1);
            }
            else if(pType == P2ContentType.CardSalesMeasure)
            {
                newMeasure = new GenericPaymentTypeMeasure(pName, CashFlowType.ElectronicCash, (int)pValue2, pValue1);
            }
            else if(pType == P2ContentType.CouponSalesMeasure)
            {
                newMeasure = new GenericPaymentTypeMeasure(pName, CashFlowType.Coupon, (int)pValue2, pValue1);
            }
            else if(pType == P2ContentType.CreditSalesMeasure)
            {
                newMeasure = new GenericPaymentTypeMeasure(pName, CashFlowType.Credit, (int)pValue2, pValue1);
            }
            else if(pType == P2ContentType.TotalTurnoverMeasure)
            {
                // Total turnover takes the count from pValue2 and the amount from pValue1.
                newMeasure = new TotalTurnoverMeasure((int)pValue2, pValue1);
            }
            else if(pType == P2ContentType.CashInDrawerMeasure)
            {
                // Drawer states mirror the payment branches but build drawer-state measures,
                // including a Cash entry.
                newMeasure = new GenericDrawerStateMeasure(pName, CashFlowType.Cash, (int)pValue2, pValue1);
            }
            else if(pType == P2ContentType.CheckInDrawerMeasure)
            {
                newMeasure = new GenericDrawerStateMeasure(pName, CashFlowType.Check, (int)pValue2, pValue1);
            }
            else if(pType == P2ContentType.CreditInDrawerMeasure)
            {
                newMeasure = new GenericDrawerStateMeasure(pName, CashFlowType.Credit, (int)pValue2, pValue1);
            }
            else if(pType == P2ContentType.CouponInDrawerMeasure)
            {
                newMeasure = new GenericDrawerStateMeasure(pName, CashFlowType.Coupon, (int)pValue2, pValue1);
            }
            else if(pType == P2ContentType.CardInDrawerMeasure)
            {
                newMeasure = new GenericDrawerStateMeasure(pName, CashFlowType.ElectronicCash, (int)pValue2, pValue1);
            }
            else if (pType == P2ContentType.ForeignCurrencyPaymentMeasure)
            {
                // The foreign-currency payment is built with no currency attached.
                newMeasure = new ForeignCurrncyPaymentMeasure((Currency)null,(int)pValue2, pValue1);
            }
            else if (pType == P2ContentType.ForeignCurrencyInDrawerMeasure)
            {
                // The currency comes from the shared ForeignCurrencyFactory instance, looked up by
                // pName. The amount is written onto that returned object before it is wrapped in
                // the measure.
                var hlForeignCurrency = SingletonBase<ForeignCurrencyFactory>.Instance.GetByName(pName);
                hlForeignCurrency.AmountForeignCurrency = pValue1;
                newMeasure = new ForeignCurrencyInDrawerMeasure(hlForeignCurrency, (int)pValue2, pValue1);
                }
            else if (pType == P2ContentType.GuestMeasure)
            {
                // The counter types are built empty, so their only value is pValue1 set below.
                newMeasure = new GuestCounterMeasure();
            }
            else if (pType == P2ContentType.DeleteCountMeasure)
            {
                newMeasure = new DeleteCounterMeasure();
            }
            else if (pType == P2ContentType.PowerCountMeasure)
            {
                newMeasure = new PowerOnOffCounterMeasure();
            }
            else
            {
                // Unknown
                throw new ArgumentOutOfRangeException("pType");
            }
            // Runs for every branch and overwrites Value with pValue1, including measures whose
            // constructor already received the amount.
            newMeasure.Value = pValue1;
            return newMeasure;
        }
    }
}
