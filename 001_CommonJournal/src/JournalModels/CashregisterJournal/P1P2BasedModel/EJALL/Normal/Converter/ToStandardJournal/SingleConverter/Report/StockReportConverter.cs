/*
 * Builds a PLU stock report from a report header and its records, stamping it with the given
 * report mode and interval. Report-counter records set ReportID, and each stock-PLU record adds
 * one StockPlu entry in record order. Records of any other content type are ignored.
 */
using CytaNex.IF.LogMessageLink;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Refund.Refund;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Item;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluStockReport;
using System;
using System.Collections.Generic;
using System.Security;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report
{
    public static class StockReportConverter
    {
        public static Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluStockReport.PluStockReport Convert
                (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReportMode pReportMode, int pI)
        {
            // StockPlus starts empty, so a null record list gives a report with no entries and
            // ReportID left at its default.
            var result = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluStockReport.PluStockReport {
                ReportMode = pReportMode,
                StockPlus = new List<StockPlu>(),
                ReportInterval = pI,
            };
            var content = pHeaderContent.Value;
            if (content != null)
            {
                foreach (var e in content)
                {
                    // Records and their classifications are not null-checked here, so every record
                    // in the list must have both.
                    var classification = e.Classification;
                    if (classification.ContentType == P2ContentType.ReportCounter)
                    {
                        // When several report-counter records appear, field 0 of the last one
                        // wins.
                        result.ReportID = e.Content.GetContentAsInt(0);
                    }
                    else if (classification.ContentType == P2ContentType.StockPlu)
                    {
                        // Field 0 is the PLU ID, field 1 the name and field 2 the stock quantity.
                        var stockPlu = new StockPlu() {
                            Name = e.Content.GetContentAsString(1),
                            PluID = e.Content.GetContentAsLong(0),
                            Stock = e.Content.GetContentAsDecimal(2)
                        };
                        result.StockPlus.Add(stockPlu);
                    }
                }
            }
            return result;
        }
    }
}
