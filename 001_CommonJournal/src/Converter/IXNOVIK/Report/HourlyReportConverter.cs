using System;
using System.Collections.Generic;

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.HourlyReport;
using Common_Journal.JournalModels.Tables.Report.General;
namespace Common_Journal.Converter.IXNOVIK.Report
{
    /// <summary>
    /// Konverterklasse für StundenReport die im IXNOVIK vorliegen.
    /// </summary>
    public static class HourlyReportConverter
    {
        /// <summary>
        /// Konvertiert ein konkretes IXNOVIK-Objekt in einen HourlyReport.
        /// </summary>
        /// <param name="pHeaderContentPair">KeyValuePair; KEY(Header), VALUE(Romveable); Dieses KeyValuePair repräsentiert ein Kassenbon, mit Header und Content (Positionen im Bon).</param>
        /// <param name="pReportMode">Der EinGABE_TAG des Berichts.</param>
        /// <param name="pI">Die ANZAHL_WIEDERHOLUNGEN des Berichts.</param>
        /// <returns>A concrete Representation of a HourlyReport.</returns>
        public static HourlyReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pReportMode, int pI)
        {
            // The records are not parsed; only mode and interval are carried over.
            HourlyReport retVal = new HourlyReport
            {
                ReportMode = pReportMode,
                ReportInterval = pI
            };

            return retVal;
        }
    }
}
