/*
 * Builds a PLU maintenance report from a header/content pair, setting mode and interval and
 * starting both PLU lists empty. Only generic report measure records with exactly two content
 * fields are used. Each one becomes a deleted PLU with its number from field 0 and its name from
 * field 1, while StockPlus stays empty.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluMaintananceReport;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report
{
    public static class PluMaintananceReportConverter
    {
        public static Combined.StandardJournal.Current.Receipt.Report.PluMaintananceReport.PluMaintananceReport Convert(
            KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
            ReportMode pReportMode,
            int pI)
        {
            Combined.StandardJournal.Current.Receipt.Report.PluMaintananceReport.PluMaintananceReport vPluMaintananceReport = new Combined.StandardJournal.Current.Receipt.Report
                .PluMaintananceReport
                .PluMaintananceReport
                (
                )
            {
                ReportMode = pReportMode,
                ReportInterval = pI,
                DeletedPlus = new List<MaintenanceDeletedPlu>(),
                StockPlus = new List<MaintananceStockPluDTO>()
            };

            // The content list is enumerated without a null check, so callers must pass a non-null
            // Value.
            foreach (P1P2BasedRecord vRecord in pHeaderContentPair.Value)
            {
                // The Count != 1 test drops single-field records, which are treated as headings.
                // Records with three or more fields pass this test but match no inner branch, so
                // they are skipped too.
                if ((vRecord != null) &&
                    (vRecord.Classification != null) &&
                    (vRecord.Classification.ContentType == P2ContentType.GenericReportMeasure) && (vRecord.Content.Count != 1))
                {
                    // 1: Deletedplus
                    if (vRecord.Content.Count == 2)
                    {
                        // This is a DELETEDPLU 
                        MaintenanceDeletedPlu vDeletedPlu = new MaintenanceDeletedPlu()
                        {
                            PluName = vRecord.Content.GetContentAsString(1),
                            PluNumber = vRecord.Content.GetContentAsLong(0)
                        };
                        // Deleted PLUs keep the order in which their records appear.
                        vPluMaintananceReport.DeletedPlus.Add(vDeletedPlu);
                    }
                }
            }

            return (vPluMaintananceReport);
        }
    }
}
