/*
 * Maps IXNOVIK report records onto typed report measures. IXNOVIKToFinancialReportMeasure reads
 * the name, optional count and amount from the record's content and drops empty or all-zero rows.
 * It then hands name, amount and count to CreateMeasureByString, which chooses the measure class
 * through one long chain of exact and substring name comparisons, where the first match wins.
 * Unrecognised names, and the names that deliberately have no measure, yield null. MeasureHasValue
 * separately checks whether a record's amount field is nonzero, without looking at the name. No
 * state is shared between calls, since each call builds its own EUR domestic currency object.
 */
#region Using Directives

using System;
using System.Linq;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Department;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Return;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.GrandTotal;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
#endregion Using Directives

namespace Common_Journal.Converter.IXNOVIK.Helper
{
    /// <summary>
    /// Creates report measures out of IXNOVIK records.
    /// </summary>
    public static class IXNOVIKMeasureFactory
    {
        /// <summary>
        /// Gets the measure with all its values out of the record. If it isn't defined the null will be returned.
        /// </summary>
        /// <param name="pRecord">The record to convert into a measure.</param>
        /// <returns>AMeasure or null if not defined</returns>
        public static AMeasure IXNOVIKToFinancialReportMeasure(P1P2BasedRecord pRecord)
        {
            // The content is a positional field list. Field 0 is the measure name. With two
            // fields, field 1 is the amount; with three fields, field 1 is the count and field 2
            // the amount.
            RecordContent content = pRecord.Content;
            // Fewer than two fields cannot hold both a name and an amount, so no measure is built.
            if (content.Count < 2) 
            {
                return null;
            }
            // Stays null for any record with more than three fields, because neither layout branch
            // below matches, so such records yield no measure.
            AMeasure measure = null;
            String name = content.GetContentAsString(0);
            // An empty name could never match a branch in CreateMeasureByString, so it is rejected
            // before the numeric fields are read.
            if (String.IsNullOrEmpty(name))
            {
                return measure;
            }
            if (content.Count == 3)
            {
                int count = content.GetContentAsInt(1);
                decimal amount = content.GetContentAsDecimal(2);
                // A three-field row is skipped only when count and amount are both zero. For
                // example ["TL-KARTE", "3", "0"] still produces a measure with count 3 and amount
                // 0.
                if (count == 0 && amount == 0)
                {
                    return null;
                }
                measure = CreateMeasureByString(name, amount, count);
            }
            else if (content.Count == 2)
            {
                decimal amount = content.GetContentAsDecimal(1);
                // The two-field layout has no count, so a zero amount alone marks the row as
                // empty, and the count passed on is the default 0.
                if (amount == 0)
                {
                    return null;
                }
                // Counter-only measures such as the guest or power counters are built from the
                // count alone, so a two-field record for them yields a measure whose count is 0.
                measure = CreateMeasureByString(name, amount);
            }
            // Null here also covers names that CreateMeasureByString does not recognise. Example:
            // ["MWST S2", "12", "19.00"] becomes a SingleTaxrateTaxAmountMeasure with TaxID 2,
            // count 12 and amount 19.00.
            return measure;
        }
       
        /// <summary>
        /// Creates the measure by string.
        /// </summary>
        /// <param name="pMeasureName">Name of the measure.</param>
        /// <param name="pAmount">The amount.</param>
        /// <param name="pCount">The count.</param>
        /// <returns></returns>
        public static AMeasure CreateMeasureByString(String pMeasureName, decimal pAmount, int pCount = 0)
        {
            //Set the general to make it easier
            Currency general = new Currency() { CurrencyCode = CurrencyCode.EUR, IsDomestic = true };
            // Names are compared with exact, case-sensitive equality, apart from the few Contains
            // branches. The whole body is one if/else-if chain, so the first matching branch wins
            // and the order of branches matters. Some branches assign measure and fall through to
            // the final return, while others return at once; the caller gets the same object
            // either way.
            AMeasure measure = null;

            #region Tax

            // Several device labels map to one measure, and the digit in the name becomes the
            // TaxID. So "STEUER 3", "MWST S3" and "MWST SATZ3" all give a tax amount measure for
            // rate 3.
            if (pMeasureName == "MWST SATZ1" || pMeasureName == "MWST S1" || pMeasureName == "STEUER 1")
            {
                measure = new SingleTaxrateTaxAmountMeasure(pCount, pAmount) { TaxID = 1 };
            }
            else if (pMeasureName == "MWST SATZ2" || pMeasureName == "MWST S2" || pMeasureName == "STEUER 2")
            {
                measure = new SingleTaxrateTaxAmountMeasure(pCount, pAmount) { TaxID = 2 };
            }
            else if (pMeasureName == "MWST SATZ3" || pMeasureName == "MWST S3" || pMeasureName == "STEUER 3")
            {
                measure = new SingleTaxrateTaxAmountMeasure(pCount, pAmount) { TaxID = 3 };
            }
            else if (pMeasureName == "MWST SATZ4" || pMeasureName == "MWST S4" || pMeasureName == "STEUER 4")
            {
                measure = new SingleTaxrateTaxAmountMeasure(pCount, pAmount) { TaxID = 4 };
            }
            else if (pMeasureName == "VERST.o.ST1" || pMeasureName == "NETTO S1")
            {
                // Net amounts per rate follow the same scheme: the digit suffix of "VERST.o.ST" or
                // "NETTO S" selects TaxID 1 to 4.
                measure = new SingleTaxrateNetAmountMeasure(pCount, pAmount) { TaxID = 1 };
            }
            else if (pMeasureName == "VERST.o.ST2" || pMeasureName == "NETTO S2")
            {
                measure = new SingleTaxrateNetAmountMeasure(pCount, pAmount) { TaxID = 2 };
            }
            else if (pMeasureName == "VERST.o.ST3" || pMeasureName == "NETTO S3")
            {
                measure = new SingleTaxrateNetAmountMeasure(pCount, pAmount) { TaxID = 3 };
            }
            else if (pMeasureName == "VERST.o.ST4" || pMeasureName == "NETTO S4")
            {
                measure = new SingleTaxrateNetAmountMeasure(pCount, pAmount) { TaxID = 4 };
            }
            else if (pMeasureName == "VERST.m.ST1" || pMeasureName == "BRUTTO S1" || pMeasureName == "BRUTTO 1")
            {
                // Gross amounts per rate use the same scheme, from the "VERST.m.ST", "BRUTTO S"
                // and "BRUTTO " names.
                measure = new SingleTaxrateGrossAmountMeasure(pCount, pAmount) { TaxID = 1 };
            }
            else if (pMeasureName == "VERST.m.ST2" || pMeasureName == "BRUTTO S2" || pMeasureName == "BRUTTO 2")
            {
                measure = new SingleTaxrateGrossAmountMeasure(pCount, pAmount) { TaxID = 2 };
            }
            else if (pMeasureName == "VERST.m.ST3" || pMeasureName == "BRUTTO S3" || pMeasureName == "BRUTTO 3")
            {
                measure = new SingleTaxrateGrossAmountMeasure(pCount, pAmount) { TaxID = 3 };
            }
            else if (pMeasureName == "VERST.m.ST4" || pMeasureName == "BRUTTO S4" || pMeasureName == "BRUTTO 4")
            {
                measure = new SingleTaxrateGrossAmountMeasure(pCount, pAmount) { TaxID = 4 };
            }
            else if (pMeasureName == "TL-MWST" || pMeasureName == "MWST")
            {
                // The branches from here to the turnover region cover totals across all rates: tax
                // amount, net total and gross total.
                measure = new TaxAmountMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "TAX_TL_O")
            {
                // "TAX_TL_O" and the net names in the turnover region below both yield a
                // NetTotalMeasure, so either label produces the same measure type.
                measure = new NetTotalMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "TAX_TL_M" || pMeasureName == "TL-Brutto")
            {
                measure = new GrossTotalMeasure(pCount, pAmount);
            }

            #endregion Tax

            #region Turnover

            else if (pMeasureName == "NET" || pMeasureName == "TL-Netto" || pMeasureName == "~N~S OHNE ST" || pMeasureName == "NETTO")
            {
                measure = new NetTotalMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "TL-STORNO")
            {
                // "TL-STORNO" and "TTL STORNE" in the cancellation region both produce an
                // AllCancelMeasure.
                measure = new AllCancelMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "GROSS" || pMeasureName == "~G~R~O~S~S" || pMeasureName == "BRUTTO")
            {
                measure = new GrossMeasure(pCount, pAmount);
            }

            #endregion Turnover

            #region Drawer

            else if (pMeasureName == "BAR-IN-LAD" || pMeasureName == "BAR IN LADE")
            {
                // Cash in drawer is the only drawer state in this region that takes the domestic
                // currency. The others are generic drawer states, each labelled with the original
                // name and classified by a CashFlowType.
                measure = new CashInDrawerMeasure(general, pCount, pAmount);
            }
            else if (pMeasureName == "SCHECK I LAD" || pMeasureName == "SCHECK-I-L")
            {
                // The name is passed through as the label of the generic measure, so different
                // device labels stay distinguishable in the result.
                measure = new GenericDrawerStateMeasure(pMeasureName, CashFlowType.Check, pCount, pAmount);
            }
            else if (pMeasureName == "KARTE I LADE")
            {
                measure = new GenericDrawerStateMeasure(pMeasureName, CashFlowType.ElectronicCash, pCount, pAmount);
            }
            else if (pMeasureName == "COUPON I LAD")
            {
                GenericDrawerStateMeasure couponMeasure = new GenericDrawerStateMeasure(pMeasureName, CashFlowType.Coupon, pCount, pAmount);
                //Some additional settings which are maybee "incorrect" but ok for now
                couponMeasure.CounterReceiptLevel = pCount;
                // Count and amount are set again through CounterReceiptLevel and Value after
                // construction, on top of the constructor arguments.
                couponMeasure.Value = pAmount;
                measure = couponMeasure;
            }
            else if (pMeasureName == "RECHNG-I-L")
            {
                measure = new GenericDrawerStateMeasure(pMeasureName, CashFlowType.Credit, pCount, pAmount);
            }
            else if (pMeasureName.Contains("KREDIT") && pMeasureName.Contains("I L"))
            {
                measure = new GenericDrawerStateMeasure(pMeasureName, CashFlowType.Credit, pCount, pAmount);
            }

            #endregion Drawer

            #region Special

            else if (pMeasureName == "TL-NULLBON")
            {
                // "TL-NULLBON" and "KEIN VERKAUF" both give a NoSaleMeasure, and "TL-RUCKNAH" and
                // "RÜCKNAHME" both give a ReturnMeasure.
                measure = new NoSaleMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "~G~T" )
            {
                measure = new GrandTotalMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "TL-RUCKNAH")
            {
                measure = new ReturnMeasure(pCount, pAmount);
            }

            #endregion Special

            #region Payment

            else if (pMeasureName == "TL-KARTE")
            {
                // Each payment total keeps its name as label and is classified by CashFlowType.
                measure = new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.ElectronicCash, pCount, pAmount);
            }
            else if (pMeasureName == "TL-KREDIT")
            {
                measure = new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Credit, pCount, pAmount);
            }
            else if (pMeasureName == "TL-BARGELD")
            {
                measure = new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Cash, pCount, pAmount);
            }
            else if (pMeasureName == "TL-SCHECK")
            {
                measure = new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Check, pCount, pAmount);
            }
            else if (pMeasureName == "KARTE-I-L")
            {
                // Although it sits among the payments, "KARTE-I-L" produces an electronic-cash
                // drawer state, the same type as "KARTE I LADE".
                measure = new GenericDrawerStateMeasure(pMeasureName, CashFlowType.ElectronicCash, pCount, pAmount);
            }

            #endregion Payment

            #region PayInOut

            else if (pMeasureName == "TL-AUSZAHL")
            {
                // Pay-outs carry the domestic currency. "AUSZAHLUNG" further down produces the
                // same type.
                measure = new PayoutMeasure(general, pCount, pAmount);
            }
            else if (pMeasureName == "TL-RABATT")
            {
                measure = new TotalChargeDiscountMesaure(pCount, pAmount);
            }
            #endregion PayInOut
            #region ChargeDiscout

            else if (pMeasureName == "ZWS (+/-)1")
            {
                // The third constructor argument is the number from the name suffix (1 or 2).
                // "ZWS" names get Scope Sum and "POSTEN" names get Scope Item. "(+/-)" selects an
                // absolute value and "%" a percentage. Example: "POSTEN%2" yields slot 2, Item
                // scope, Percent.
                ChargeDiscountMeasure cdMeasure = new ChargeDiscountMeasure(pCount, pAmount, 1)
                {
                    Scope = ChargeDiscountScope.Sum,
                    ValueType = ChargeDiscountValueType.Absolute
                };
                return cdMeasure;
            }
            else if (pMeasureName == "ZWS (+/-)2")
            {
                ChargeDiscountMeasure cdMeasure = new ChargeDiscountMeasure(pCount, pAmount, 2)
                {
                    Scope = ChargeDiscountScope.Sum,
                    ValueType = ChargeDiscountValueType.Absolute
                };
                return cdMeasure;
            }
            else if (pMeasureName == "ZWS %1")
            {
                ChargeDiscountMeasure cdMeasure = new ChargeDiscountMeasure(pCount, pAmount, 1)
                {
                    Scope = ChargeDiscountScope.Sum,
                    ValueType = ChargeDiscountValueType.Percent
                };
                return cdMeasure;
            }
            else if (pMeasureName == "ZWS %2")
            {
                ChargeDiscountMeasure cdMeasure = new ChargeDiscountMeasure(pCount, pAmount, 2)
                {
                    Scope = ChargeDiscountScope.Sum,
                    ValueType = ChargeDiscountValueType.Percent
                };
                return cdMeasure;
            }
            else if (pMeasureName == "POSTEN(+/-)1")
            {
                ChargeDiscountMeasure cdMeasure = new ChargeDiscountMeasure(pCount, pAmount, 1)
                {

                    Scope = ChargeDiscountScope.Item,
                    ValueType = ChargeDiscountValueType.Absolute
                };
                return cdMeasure;
            }
            else if (pMeasureName == "POSTEN(+/-)2")
            {
                ChargeDiscountMeasure cdMeasure = new ChargeDiscountMeasure(pCount, pAmount, 2)
                {

                    Scope = ChargeDiscountScope.Item,
                    ValueType = ChargeDiscountValueType.Absolute
                };
                return cdMeasure;
            }
            else if (pMeasureName == "POSTEN%1")
            {
                ChargeDiscountMeasure cdMeasure = new ChargeDiscountMeasure(pCount, pAmount, 1)
                {
                    Scope = ChargeDiscountScope.Item,
                    ValueType = ChargeDiscountValueType.Percent
                };
                return cdMeasure;
            }
            else if (pMeasureName == "POSTEN%2")
            {
                ChargeDiscountMeasure cdMeasure = new ChargeDiscountMeasure(pCount, pAmount, 2)
                {
                    Scope = ChargeDiscountScope.Item,
                    ValueType = ChargeDiscountValueType.Percent
                };
                return cdMeasure;
            }
            else if (pMeasureName == "~N~E~T  ~G~T")
            {
                measure = new NetGrandTotalMeasure(pCount, pAmount);
            }

            #endregion ChargeDiscout

            #region Cancellation

            else if (pMeasureName == "STORNO KORR")
            {
                // The cancellation names map to instant, receipt-level and overall cancel
                // measures. "NEGATIV GT" and "~N~S MIT ST" follow in this region but produce grand
                // total and net sales measures.
                measure = new InstantCancelMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "B STORNO TTL")
            {
                measure = new ReceiptCancelMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "TTL STORNE")
            {
                measure = new AllCancelMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "NEGATIV GT")
            {
                measure = new NegativeGrandTotalMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "~N~S MIT ST")
            {
                measure = new NetSalesTotalMeasure(pCount, pAmount);
            }

            #endregion Cancellation

            #region No measure

            else if (pMeasureName == "EXCL STEUER1")
            {
                //Tax excl. calculated when needed
                return measure;
            }
            else if (pMeasureName == "EXCL STEUER2")
            {
                //Tax excl. calculated when needed
                return measure;
            }
            else if (pMeasureName == "EXCL STEUER3")
            {
                //Tax excl. calculated when needed
                return measure;
            }
            else if (pMeasureName == "EXCL STEUER4")
            {
                //Tax excl. calculated when needed
                return measure;
            }

            #endregion No measure

            #region Special

            else if (pMeasureName == "OFF TISCHE")
            {
                // From here to the end of the chain, every branch returns its measure directly
                // instead of assigning it.
                return new OpenTablesMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "NEGATIV TTL")
            {
                return new NegativeTotalMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "HASH WGR")
            {
                return new SalesNeutralDepartmentMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "-HASH WGR")
            {
                return new SalesNeutralNegativeDepartmentMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "- WGR")
            {
                return new NegativeDepartmentMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "RÜCKNAHME")
            {
                // These are alternative spellings of returns and no-sale, matching the "TL-" forms
                // above.
                return new ReturnMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "KEIN VERKAUF")
            {
                return new NoSaleMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "EINZAHLUNG")
            {
                // Pay-in, pay-out, change-in and change-out all carry the domestic EUR currency
                // built at the start.
                return new PayinMeasure(general, pCount, pAmount);
            }
            else if (pMeasureName == "AUSZAHLUNG")
            {
                return new PayoutMeasure(general, pCount, pAmount);
            }
            else if (pMeasureName == "WECHSELGELD")
            {
                return new ChangeInMeasure(general, pCount, pAmount);
            }
            else if (pMeasureName == "ENTNAHME")
            {
                return new ChangeOutMeasure(general, pCount, pAmount);
            }
            else if (pMeasureName == "TIP")
            {
                return new TipPaymentMeasure(pCount, pAmount);
            }
            else if (pMeasureName == "EU.RUND")
            {
                return new RoundingDifferenceMeasure(pCount, pAmount);
            }

            #region Payment
            else if (pMeasureName=="BAR")
            {
                // Payment names without the "TL-" prefix map to the same
                // GenericPaymentTypeMeasure, with the same cash flow types.
                return new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Cash, pCount, pAmount);
            }
            else if (pMeasureName == "SCHECK")
            {
                return new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Check, pCount, pAmount);
            }
            else if (pMeasureName == "KARTE")
            {
                return new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.ElectronicCash, pCount, pAmount);
            }
            else if (pMeasureName == "COUPON")
            {
                return new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Coupon, pCount, pAmount);
            }
            #endregion Payment
            #region Drawer
            else if (pMeasureName == "MEDIA TOTAL")
            {
                // The total over all media in the drawer, built from count and amount only.
                return new TotalDrawerValueMeasure(pCount, pAmount);
            }
            else if (pMeasureName.Contains("WÄHRUNG") || pMeasureName.Contains("FW"))
            {
                // The currency id defaults to 0 and keeps that value whenever the rest of the name
                // is not an integer.
                int currency = 0;
                try
                {
                    // Both markers are removed and the remainder is parsed, so "WÄHRUNG2" gives 2
                    // and "FW3" gives 3. "FW" alone leaves an empty string, Int32.Parse throws,
                    // and the id stays 0. Because this is a Contains check, any name not matched
                    // earlier that contains "FW" lands here.
                    String currencyID = pMeasureName.Replace("WÄHRUNG", "").Replace("FW", "");
                    currency = Int32.Parse(currencyID);
                }
                catch (Exception)
                {
                }
                // The foreign currency is derived from the domestic EUR currency object, with only
                // the numeric id set.
                ForeignCurrency currencyObject = new ForeignCurrency(general) { CurrencyID = currency };
                return new ForeignCurrencyInDrawerMeasure(currencyObject, pCount, pAmount);
            }
            else if (pMeasureName.Contains("KREDIT"))
            {
                try
                {
                    String creditID = pMeasureName.Replace("KREDIT", "");
                    int credit = Int32.Parse(creditID);
                }
                catch (Exception)
                {
                }
                // Any remaining name containing "KREDIT" becomes a credit payment type labelled
                // with the full name, whatever the parse above does.
                return new GenericPaymentTypeMeasure(pMeasureName, CashFlowType.Credit, pCount, pAmount);
            }

            #endregion Drawer
            #region Special

            else if (pMeasureName == "LÖSCHEN")
            {
                // Counter measures receive only the count; the amount is not passed on.
                return new DeleteCounterMeasure(pCount);
            }
            else if (pMeasureName == "~G~Ä~S~T~E")
            {
                return new GuestCounterMeasure(pCount);
            }
            else if (pMeasureName == "POWER AUS/AN")
            {
                return new PowerOnOffCounterMeasure(pCount);
            }
            else if (pMeasureName == "TL-EINZAHL")
            {
                // "TL-EINZAHL" gives the same PayinMeasure type as "EINZAHLUNG".
                return new PayinMeasure(general, pCount, pAmount);
            }

            #endregion Special

            #endregion No measure

            #region Unknowns
            else
            {
                Console.WriteLine();
            }
            #endregion

            // Reached by the branches that only assign measure and by unrecognised names. For the
            // latter, measure is still null.
            return measure;
        }

        /// <summary>
        /// Determines whether a measure has a value other than 0.
        /// </summary>
        /// <param name="pRecord"></param>
        /// <returns></returns>
        public static bool MeasureHasValue(P1P2BasedRecord pRecord)
        {
            // A null record, a record without content, or a field count other than two or three
            // gives false. The name is not checked, so a record with an unknown name but a nonzero
            // amount still reports a value.
            decimal value = 0;
            if (pRecord != null && pRecord.Content != null && pRecord.Content.Count > 0)
            {
                // The value is always taken from the last field: the amount in both the two-field
                // and the three-field layout. Unlike IXNOVIKToFinancialReportMeasure, a nonzero
                // count alone does not count as a value here.
                if (pRecord.Content.Count == 2)
                {
                    value = pRecord.Content.GetContentAsDecimal(1);
                }
                else if (pRecord.Content.Count == 3)
                {
                    value = pRecord.Content.GetContentAsDecimal(2);
                }
            }
            return value != 0;
        }
    }
}
