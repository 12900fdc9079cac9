/*
 * Returns an urgent-PLU report that holds only the given report mode and interval. The header
 * record and the content list are not read, and the report is returned typed as AReceipt.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.UrgentPlu;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report
{
    public static class UrgentPluReportConverter
    {
        public static AReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
            ReportMode pReportMode,
            int pI)
        {
            var vReceipt = new Combined.StandardJournal.Current.Receipt.Report.UrgentPlu.
                UrgentPluReport()
            {
                ReportMode = pReportMode,
                ReportInterval = pI
            };

            return(vReceipt);
        }
    }
}
