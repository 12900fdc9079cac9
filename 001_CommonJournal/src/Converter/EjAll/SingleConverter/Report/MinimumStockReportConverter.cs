/*
 * Creates an empty PLU stock report carrying only the given report mode and interval. The header
 * and its sub-records are not read.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluStockReport;
using Common_Journal.JournalModels.Tables.Report.General;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Report
    {
    public static class MinimumStockReportConverter
        {
        /// <summary>
        /// pHeaderContent is never accessed, so even a pair with a null list gives a result.
        /// </summary>
        public static PluStockReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent,
            ReportMode pReportMode, int pI)
            {
            var result = new PluStockReport{ReportMode = pReportMode, ReportInterval = pI};

            return result;
            }
        }
    }
