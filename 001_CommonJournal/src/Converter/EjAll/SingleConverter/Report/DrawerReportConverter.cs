/*
 * Builds the actual drawer state report from a report header's sub-records. Each counted payment
 * type record adds one payment-type entry and raises the counted drawer value, while a simple
 * value input sets that value directly. Difference, calculated value and report counter records
 * fill single fields. A private helper derives each counted payment's cash-flow type from its
 * name.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.Tables.Cashflow;
using System;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Report
    {
    public static class DrawerReportConverter
        {
        public static ActualDrawerStateReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
            {
            // Both lists are created here, so they are non-null even when no record matches.
            var result = new ActualDrawerStateReport
                {
                ByCurrencies = new JournalModels.StandardJournal.Current.General.Currency.General.Countable.CountableCurrencyList(),
                ByPaymentTypes = new DrawerReportPaymentTypeList()
                };

            var content = pHeaderContent.Value;

            if (content != null)
                {
                foreach (var p1P2BasedRecord in content)
                    {
                    if (p1P2BasedRecord != null && p1P2BasedRecord.Content != null)
                        {
                        var recordClassification = p1P2BasedRecord.Classification;
                        if (recordClassification != null)
                            {
                            if (recordClassification.ContentType ==
                                P2ContentType.CountedPaymentType)
                                {
                                var countedPayment = new DrawerReportPaymentType();
                                countedPayment.IndividualPaymentTypeName = p1P2BasedRecord.Content.GetContentAsString(1);
                                // Field 1 is the payment name and field 2 the counted amount. The
                                // name is also mapped to a CashFlowType.
                                countedPayment.PaymentType = NameToConcretePaymentType(countedPayment.IndividualPaymentTypeName);
                                var counted = p1P2BasedRecord.Content.GetContentAsDecimal(2);
                                countedPayment.Counted = counted;
                                result.CountedDrawerValue += counted;
                                result.ByPaymentTypes.Add(countedPayment);
                                }
                            else if (recordClassification.ContentType == P2ContentType.SimpleValueInput)
                                {
                                result.SimpleValueInput = p1P2BasedRecord.Content.GetContentAsDecimal(1);
                                // The simple input replaces the counted value instead of adding to
                                // it, so record order matters. Counted 50 and 20 give 70, a
                                // following simple input of 100 sets 100, and a later counted 5
                                // gives 105.
                                result.CountedDrawerValue = result.SimpleValueInput;
                                }
                            else if (recordClassification.ContentType ==
                                     P2ContentType.DrawerDifferrence)
                                {
                                result.Difference = p1P2BasedRecord.Content.GetContentAsDecimal(1);
                                }
                            else if (recordClassification.ContentType ==
                                     P2ContentType.CalculatedDrawerValue)
                                {
                                result.ExpectedDrawerValue = p1P2BasedRecord.Content.GetContentAsDecimal(1);
                                }
                            else if (recordClassification.ContentType == P2ContentType.ReportCounter)
                                {
                                // The report ID here comes from field 1, while the department and
                                // PLU reports read field 0.
                                result.ReportID = p1P2BasedRecord.Content.GetContentAsLong(1);
                                }
                            else
                                {
                                // Any other content type only writes an empty line to the console
                                // and leaves the report unchanged.
                                Console.WriteLine();
                                }
                            }
                        }
                    }
                }
            return result;
            }

        /// <summary>
        /// Maps a payment name to a CashFlowType by lowercasing it and testing substrings in order,
        /// so the first match wins. For example, "EC-Karte" gives ElectronicCash, and a name
        /// containing "bar" gives Cash even if it also contains "gutschein". Null, empty or
        /// unmatched names give Unknown.
        /// </summary>
        private static CashFlowType NameToConcretePaymentType(string pName)
            {
            if (string.IsNullOrEmpty(pName) == false)
                {
                var x = pName.ToLower();
                if (x.Contains("bar"))
                    {
                    return CashFlowType.Cash;
                    }
                if (x.Contains("gutschein"))
                    {
                    return CashFlowType.Coupon;
                    }
                // Both substrings are required, so a name with only "karte" or only "ec" stays
                // Unknown.
                if (x.Contains("karte") && x.Contains("ec"))
                    {
                    return CashFlowType.ElectronicCash;
                    }
                }
            return CashFlowType.Unknown;
            }
        }
    }
