/*
 * Turns a header/content pair into an open-table report. Each generic report measure record is
 * read by its field count. A two-field record whose key mentions "total" sets the overall total,
 * and a three-field record adds one table with its ID, owner clerk and balance. All other records
 * are skipped, and an empty report with mode and interval set is returned when the content list is
 * null.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report
{
    public static class OpenTableReportConverter
    {
        public static Combined.StandardJournal.Current.Receipt.Report.OpenTableReport.OpenTableReport Convert(
            KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
            ReportMode pReportMode,
            int pI)
        {
            Combined.StandardJournal.Current.Receipt.Report.OpenTableReport.OpenTableReport vReceiptStandard = new Combined.StandardJournal.Current.Receipt.Report.OpenTableReport
                .OpenTableReport
                ()
            {
                Tables = new TableInformationList(),
                ReportMode = pReportMode,
                ReportInterval = pI
            };

            // Tables is created in the initializer, so a null content list still yields an empty
            // table list instead of a null one.
            if (pHeaderContentPair.Value != null)
            {
                foreach (P1P2BasedRecord vRecord in pHeaderContentPair.Value)
                {
                    // Records that are null, unclassified, without content or of any other content
                    // type are skipped without error.
                    if ((vRecord != null) && (vRecord.Classification != null) &&
                        (vRecord.Content != null) && (vRecord.Classification.ContentType == P2ContentType.GenericReportMeasure))
                    {

                        if (vRecord.Content.Count == 2)
                        {
                            // This is the line with the total
                            String vKey = vRecord.Content.GetContentAsString(0);
                            // The key is lowercased and "~" is stripped before the check. For
                            // example, "~TOTAL~" becomes "total" and matches. If several total
                            // lines match, the last one wins.
                            if (
                                (!String.IsNullOrEmpty(vKey)) &&
                                (vKey.ToLower().Replace("~", "").Contains("total"))
                                )
                            {
                                // A two-field record whose key does not mention total is ignored.
                                vReceiptStandard.Tables.TotalAllTables = vRecord.Content.GetContentAsDecimal(1);
                            }
                        }
                        else if (vRecord.Content.Count == 3)
                        {
                            // This is one single table
                            var vTableInformation = new TableInformation()
                            {
                                TableID = vRecord.Content.GetContentAsLong(0),
                                TableOwner =
                                    new Clerk() {ClerkID = vRecord.Content.GetContentAsLong(1)},
                                BalanceAsSum = vRecord.Content.GetContentAsDecimal(2)
                            };

                            // The owner Clerk gets only its ID from field 1; no name is set.
                            vReceiptStandard.Tables.Add(vTableInformation);
                        }
                    }
                }
            }

            return (vReceiptStandard);
        }
    }
}
