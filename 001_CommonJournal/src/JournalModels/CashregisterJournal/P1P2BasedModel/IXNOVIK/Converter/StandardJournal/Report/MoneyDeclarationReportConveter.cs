/*
 * Builds a drawer-state report from a money declaration: named amounts are gathered, then matched
 * into per-payment-type counted, expected and difference values. The amounts come in blocks of
 * nine by position. The first block creates one entry per name with its counted value. The second
 * and third blocks set Expected and Difference on the entry whose name matches once FilterType has
 * stripped the block's marker text. Zero entries are then removed, and the report totals are taken
 * from what remains.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report
{
    public static class MoneyDeclarationReportConveter
    {
        public static Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport.ActualDrawerStateReport Convert(
            KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
            ReportMode pReportMode,
            int pI)
        {
            Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport.ActualDrawerStateReport vActualDrawerStateReport = new Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport
                .ActualDrawerStateReport
                    ()
                {
                    ReportMode = pReportMode,
                    ReportInterval = pI
                };

            P1P2BasedRecordList vPaymentTypeList = pHeaderContentPair.Value;
            // Keyed by the name in field 0. Dictionary.Add throws ArgumentException if the same
            // name occurs twice, so each declaration line must carry a distinct name.
            Dictionary<String, decimal> vKeyValuePairs = new Dictionary<string, decimal>();
            // Read data

            foreach (P1P2BasedRecord vRecord in vPaymentTypeList)
            {
                if (vRecord.Classification.ContentType == P2ContentType.GenericMoneyDeclarationMeassure)
                {
                    String vKey = vRecord.Content.GetContentAsString(0);
                    Decimal vValue = vRecord.Content.GetContentAsDecimal(1);

                    vKeyValuePairs.Add(vKey, vValue);
                }
            }

            // Block size: processed index 0–8 is cycle 0, 9–17 is cycle 1, 18–26 is cycle 2, and
            // entries from index 27 onward match no branch and are skipped.
            int vMaxItems = 9;
            var vByPaymentTypes = new DrawerReportPaymentTypeList();
            int vAlreadyProcessed = 0;
            int vCycle = 0;
            foreach (KeyValuePair<String, decimal> vKeyValuePair in vKeyValuePairs)
            {
                String vName = vKeyValuePair.Key;
                Decimal vValue = vKeyValuePair.Value;

                // The cycle advances when the processed count reaches a nonzero multiple of nine.
                // For example, at vAlreadyProcessed = 9, 9 % 9 == 0, so the tenth entry starts
                // cycle 1. The != 0 test keeps the very first entry in cycle 0.
                if (vAlreadyProcessed % vMaxItems == 0 && vAlreadyProcessed != 0)
                {
                    vCycle++;
                }

                // Only cycle 0 creates entries, so a name in a later block whose filtered form was
                // never seen in the first block is dropped.
                if (vCycle == 0)
                {
                    var vEntry = new DrawerReportPaymentType()
                    {
                        Counted = vValue,
                        IndividualPaymentTypeName = vName,
                        PaymentType = GetPaymentTypeByName(vName),
                    };

                    vByPaymentTypes.Add(vEntry);
                }
                else if (vCycle == 1)
                {
                    // Expected
                    String vFilteredName = FilterType(vName);

                    // For example, a cycle 1 name "BAR IN LADE" filters to "BAR" and updates the
                    // entry created from "BAR" in the first block.
                    DrawerReportPaymentType vEntry = vByPaymentTypes.GetByIndividualName(vFilteredName);

                    if (vEntry != null)
                    {
                        vEntry.Expected = vValue;
                    }
                }
                else if (vCycle == 2)
                {
                    // Difference
                    String vFilteredName = FilterType(vName);

                    DrawerReportPaymentType vEntry = vByPaymentTypes.GetByIndividualName(vFilteredName);

                    if (vEntry != null)
                    {
                        vEntry.Difference = vValue;
                    }
                }

                vAlreadyProcessed++;
            }

            // Remove Zero Values
            vByPaymentTypes.SortOutZeroPaymentTypes();

            vActualDrawerStateReport.ByPaymentTypes = vByPaymentTypes;
            // Difference, counted and expected totals are all computed from the same filtered list
            // assigned just above.
            vActualDrawerStateReport.Difference = vActualDrawerStateReport.ByPaymentTypes.GetTotalDifference();
            vActualDrawerStateReport.CountedDrawerValue = vActualDrawerStateReport.ByPaymentTypes.GetTotalCounted();
            vActualDrawerStateReport.ExpectedDrawerValue = vActualDrawerStateReport.ByPaymentTypes.GetTotalExpected();

            return (vActualDrawerStateReport);
        }

        private static CashFlowType GetPaymentTypeByName(String pName)
        {
            // The match is case-sensitive and can occur anywhere in the name, so any name
            // containing "BAR" maps to Cash and every other name maps to Other.
            if (pName.Contains("BAR"))
            {
                return CashFlowType.Cash;
            }


            return CashFlowType.Other;
        }

        /// <summary>
        ///     Removes IN LADE, IN LAD, I LAD accents from Value
        /// </summary>
        /// <param name="pName"></param>
        /// <returns></returns>
        private static String FilterType(String pName)
        {
            var vIgnorables = new List<String>();

            vIgnorables.Add("IN LADE");
            vIgnorables.Add("IN LAD");
            vIgnorables.Add("I LAD");
            vIgnorables.Add("ÜBER UNT");
            vIgnorables.Add("ÜBER UN");
            vIgnorables.Add("ÜB UN");
            vIgnorables.Add("Ü U");

            // The strings are removed in list order, and longer variants come before their
            // prefixes. For example, "X IN LADE" loses "IN LADE" whole instead of becoming "X E"
            // after "IN LAD" is removed. The trim then drops the leftover spaces.
            foreach (String vIgnorable in vIgnorables)
            {
                pName = pName.Replace(vIgnorable, "");
            }

            pName = pName.Trim();
            return pName;
        }
    }
}
