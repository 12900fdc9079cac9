/*
 * Creates an actual drawer state report for a money declaration that carries only the report mode
 * and interval. The header and its sub-records are ignored.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.Tables.Report.General;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Report
    {
    internal class MoneyDeclarationReportConverter
        {
        public static ActualDrawerStateReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent,
            ReportMode pReportMode, int pI)
            {
            // Unlike DrawerReportConverter, this sets no payment-type or currency lists and no
            // drawer values.
            var result = new ActualDrawerStateReport
                {
                ReportMode = pReportMode,
                ReportInterval = pI
                };
            return result;
            }
        }
    }
