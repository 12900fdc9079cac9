using System;
using System.Collections.Generic;

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.MoneyDeclarationReport;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.Converter.IXNOVIK.Report
{
    /// <summary>
    /// Builds a money declaration report as a ClerkSelfInvoice. The records are not parsed.
    /// </summary>
    public static class MoneyDeclarationReportConveter
    {
        /// <summary>
        /// Gibt einen GeldDeklarationsBericht zurück.
        /// </summary>
        /// <param name="pHeaderContentPair">KeyValuePair; KEY(Header), VALUE(Romveable); Dieses KeyValuePair repräsentiert ein Kassenbon, mit Header und Content (Positionen im Bon).</param>
        /// <param name="pReportMode">Der EinGABE_TAG des Berichts.</param>
        /// <param name="pI">Die ANZAHL_WIEDERHOLUNGEN des Berichts.</param>
        public static ClerkSelfInvoice Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pReportMode, int pI)
        {
            // Only mode and interval are set; the header and content pair is ignored.
            ClerkSelfInvoice retVal = new ClerkSelfInvoice
            {
                ReportMode = pReportMode,
                ReportInterval = pI
            };

            return retVal;
        }
    }
}
