using System;
using System.Collections.Generic;

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.UrgentPlu;
using Common_Journal.JournalModels.Tables.Report.General;
namespace Common_Journal.Converter.IXNOVIK.Report
{
    public static class UrgentPluReportConverter
    {
        /// <summary>
        /// Gibt ein UrgenPluBericht zurück.
        /// </summary>
        /// <param name="pHeaderContentPair">KeyValuePair; KEY(Header), VALUE(Romveable); Dieses KeyValuePair repräsentiert ein Kassenbon, mit Header und Content (Positionen im Bon).</param>
        /// <param name="pReportMode">Der EinGABE_TAG des Berichts.</param>
        /// <param name="pI">Die ANZAHL_WIEDERHOLUNGEN des Berichts.</param>
        public static AReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pReportMode, int pI)
        {
            // The records are not parsed; only mode and interval are set. The return type is the
            // wider AReceipt.
            UrgentPluReport retVal = new UrgentPluReport
            {
                ReportMode = pReportMode,
                ReportInterval = pI
            };

            return retVal;
        }
    }
}
