/*
 * Builds a FinancialReport from one receipt. The header comes from the key record. The content
 * records are then scanned once: measure records become report measures, and a counter record sets
 * the report ID. After the loop, TryPresumeTaxrate runs over the collected measures. Mode and
 * interval are stamped last.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.Converter.IXNOVIK.Report
{
    /// <summary>
    /// Konverterklasse für FinancialReports die im IXNOVIK vorliegen.
    /// </summary>
    public static class FinancialReportConverter
    {
        /// <summary>
        /// Konvertiert ein konkretes IXNOVIK-Objekt in einen FinancialBericht.
        /// </summary>
        /// <param name="pHeaderContentPair">KeyValuePair; KEY(Header), VALUE(Romveable); Dieses KeyValuePair repräsentiert ein Kassenbon, mit Header und Content (Positionen im Bon).</param>
        /// <param name="pMode">Der EinGABE_TAG des Berichts.</param>
        /// <param name="pInterval">Die ANZAHL_WIEDERHOLUNGEN des Berichts.</param>
        public static FinancialReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pMode, int pInterval)
        {
            // Both the header and the content list are required; either being null throws
            // ArgumentNullException with no parameter name.
            if (pHeaderContentPair.Value == null || pHeaderContentPair.Key == null)
                throw new ArgumentNullException();

            // Measures starts as an empty list so the Add calls in the loop always have a target.
            FinancialReport retVal = new FinancialReport
            {
                Header = HeaderConverter.Convert(pHeaderContentPair.Key, false, false),
                Measures = new MeasureList()
            };

            foreach (P1P2BasedRecord data in pHeaderContentPair.Value)
            {
                // Incomplete records are skipped one by one instead of failing the whole report.
                if (data == null
                    || data.Classification == null
                    || data.Content == null
                    )
                    continue;

                // Only two content types are handled; records of any other type are ignored
                // without error.
                switch (data.Classification.ContentType)
                {
                    case P2ContentType.GenericReportMeasure:

                        var em = Helper.IXNOVIKMeasureFactory.IXNOVIKToFinancialReportMeasure(data);

                        // A null result from the factory means the record could not be read as a
                        // measure, and it is dropped.
                        if (em == null)
                            continue;
                        // Measures whose Value is exactly 0 are left out, so zero lines never
                        // reach the report.
                        if (em.Value == 0)
                            continue;

                        retVal.Measures.Add(em);
                        break;
                    // Each counter record overwrites ReportID, so if several occur, the last one
                    // wins.
                    case P2ContentType.ReportCounter:
                        var counter = data.Content.ParseReportCounterFromContent();
                        retVal.ReportID = counter;
                        break;
                }
            }

            // Runs only after all measures are collected, so the tax-rate guess sees the full set.
            if (retVal.Measures != null)
                retVal.Measures.TryPresumeTaxrate();

            retVal.ReportMode = pMode;
            retVal.ReportInterval = pInterval;

            return retVal;
        }
    }
}
