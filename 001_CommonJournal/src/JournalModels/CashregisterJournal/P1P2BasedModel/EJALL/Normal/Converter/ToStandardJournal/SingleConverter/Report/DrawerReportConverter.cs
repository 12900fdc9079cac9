/*
 * Builds the current drawer-state report from a content list in one pass. It reads counted amounts
 * per payment type, a single entered value, the difference, the expected value and the report ID.
 * Counted amounts from per-payment-type records are summed, while a single-value record replaces
 * the running sum. A flag records whether either kind appeared, so the final step knows whether to
 * derive the counted value instead. Each payment type is classified from its display name by
 * substring matching.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Exceptions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using System;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report
{
    public static class DrawerReportConverter
    {
        public static Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport.ActualDrawerStateReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            var mDrawerReport = new Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport.ActualDrawerStateReport
            {
                ByCurrencies = new CountableCurrencyList(),
                ByPaymentTypes = new DrawerReportPaymentTypeList()
            };
            var recordList = pHeaderContent.Value;
            // Set once any counted or entered value has been read; it decides whether
            // CountedDrawerValue is derived after the loop.
            var mHasCountedValue = false;
            if (recordList != null)
            {
                foreach (var record in recordList)
                {
                    // Null records, records without content and records without classification are
                    // skipped here.
                    if (record?.Content != null)
                    {
                        if (record.Classification != null)
                        {
                            if (record.Classification.ContentType == P2ContentType.CountedPaymentType)
                            {
                                var paymentType = new DrawerReportPaymentType
                                {
                                    IndividualPaymentTypeName = record.Content.GetContentAsString(1)
                                };
                                // The display name is field 1, and the payment type is guessed
                                // from it; for example, "Bargeld" contains "bar" and gives Cash.
                                paymentType.PaymentType = NameToConcretePaymentType(paymentType.IndividualPaymentTypeName);
                                var mCountedPayment = record.Content.GetContentAsDecimal(2);
                                paymentType.Counted = mCountedPayment;
                                // Counted amounts accumulate across records, so two records of
                                // 50.00 and 30.00 give 80.00 unless a single-value record comes
                                // later.
                                mDrawerReport.CountedDrawerValue += mCountedPayment;
                                mHasCountedValue = true;
                                mDrawerReport.ByPaymentTypes.Add(paymentType);
                            }
                            else if (record.Classification.ContentType == P2ContentType.SimpleValueInput)
                            {
                                mDrawerReport.SimpleValueInput = record.Content.GetContentAsDecimal(1);
                                // Order matters here. This overwrites any per-payment-type sum
                                // collected so far, and counted records after it add on top; for
                                // example, 200.00 entered and then a 20.00 count gives 220.00.
                                mDrawerReport.CountedDrawerValue = mDrawerReport.SimpleValueInput;
                                mHasCountedValue = true;
                            }
                            else if (record.Classification.ContentType == P2ContentType.DrawerDifferrence)
                            {
                                mDrawerReport.Difference = record.Content.GetContentAsDecimal(1);
                            }
                            else if (record.Classification.ContentType ==
                                     P2ContentType.CalculatedDrawerValue)
                            {
                                mDrawerReport.ExpectedDrawerValue = record.Content.GetContentAsDecimal(1);
                            }
                            else if (record.Classification.ContentType ==
                                     P2ContentType.ReportCounter)
                            {
                                // The report ID is read from field 1 here, while the other
                                // converters in this folder read it from field 0.
                                mDrawerReport.ReportID = record.Content.GetContentAsLong(1);
                            }
                            else
                            {
                                // Any other content type only writes an empty line to the console.
                                Console.WriteLine();
                            }
                        }
                    }
                }
            }
            // If nothing was counted or entered above, counted is derived from expected
            // plus difference, for example 100.00 + (-2.50) = 97.50. With neither record present
            // it is 0.
            if (!mHasCountedValue)
            {
                mDrawerReport.CountedDrawerValue = mDrawerReport.ExpectedDrawerValue + mDrawerReport.Difference;
            }
            return mDrawerReport;
        }

        /// <summary>
        /// tries to assign some know names to cash flow types
        /// this works only for german details, unfortunately
        /// </summary>
        /// <param name="pName"></param>
        /// <returns></returns>
        private static CashFlowType NameToConcretePaymentType(string pName)
        {
            if (!string.IsNullOrEmpty(pName))
            {
                // The name is lowercased and the checks run in order, so the first match wins; a
                // name containing both "bar" and "gutschein" returns Cash. ElectronicCash needs
                // both "karte" and "ec". A null, empty or unmatched name gives Unknown.
                var mNameLowerCase = pName.ToLower();
                if (mNameLowerCase.Contains("bar"))
                {
                    return CashFlowType.Cash;
                }
                if (mNameLowerCase.Contains("gutschein"))
                {
                    return CashFlowType.Coupon;
                }
                if (mNameLowerCase.Contains("karte") && mNameLowerCase.Contains("ec"))
                {
                    return CashFlowType.ElectronicCash;
                }
            }

            return CashFlowType.Unknown;
        }
    }
}
