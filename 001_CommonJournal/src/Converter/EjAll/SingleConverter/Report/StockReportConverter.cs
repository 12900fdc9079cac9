/*
 * Builds a PLU stock report from one header's records. It stores the given report mode and
 * interval, then fills ReportID and the stock list from the records in order.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluStockReport;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.Converter.EjAll.SingleConverter.Report
{
    public static class StockReportConverter
    {
        public static PluStockReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent,
                                             ReportMode pReportMode, int pI)
        {
            PluStockReport resReport = new PluStockReport
                {
                    ReportMode = pReportMode,
                    StockPlus = new List<StockPlu>(),
                    ReportInterval = pI
                };

            P1P2BasedRecordList contentRecords = pHeaderContent.Value;

            if (contentRecords != null)
            {
                foreach (P1P2BasedRecord contentRecord in contentRecords)
                {
                    // Records are read without null checks, so each one needs a classification,
                    // and matched ones need content; types other than report counter and stock PLU
                    // are ignored.
                    RecordClassification classification = contentRecord.Classification;

                    if (classification.ContentType == P2ContentType.ReportCounter)
                    {
                        // A later report counter record replaces an earlier ReportID.
                        resReport.ReportID = contentRecord.Content.GetContentAsInt(0);
                    }
                    else if (classification.ContentType == P2ContentType.StockPlu)
                    {
                        // Stock PLU fields come from fixed content positions: index 0 is the PLU
                        // ID, index 1 the name and index 2 the stock. For example, content [17,
                        // Bread, 4] gives PluID 17, Name Bread and Stock 4.
                        StockPlu stockPlu = new StockPlu
                            {
                                Name = contentRecord.Content.GetContentAsString(1),
                                PluID = contentRecord.Content.GetContentAsLong(0),
                                Stock = contentRecord.Content.GetContentAsDecimal(2)
                            };

                        resReport.StockPlus.Add(stockPlu);
                    }
                }
            }

            return resReport;
        }
    }
}
