/*
 * Builds a CombinationReport holding just the given report interval, taken from pI, and report
 * mode; each call returns a new report, and no other fields are set here from the record group.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.CombinationReports;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.Converter.IXNOVIK.Report
{
    public static class CombinationReportConverter
    {
        public static AReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
                                       ReportMode pReportMode, int pI)
        {
            CombinationReport returnValue = new CombinationReport
                                                {
                                                    ReportInterval = pI,
                                                    ReportMode = pReportMode
                                                };

            return returnValue;
        }
    }
}
