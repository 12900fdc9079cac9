/*
 * Collects deleted PLUs from a PLU maintenance report's content records. Measure records with two
 * fields become MaintenanceDeletedPlu entries, and single-field measure records are skipped. Mode
 * and interval come from the caller, and StockPlus is filled by nothing shown here.
 */
using System;
using System.Collections.Generic;

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluMaintananceReport;
using Common_Journal.JournalModels.Tables.Report.General;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;

namespace Common_Journal.Converter.IXNOVIK.Report
{
    public static class PluMaintananceReportConverter
    {
        /// <summary>
        /// Gibt das PLU Wartungs Bericht zurück.
        /// </summary>
        /// <param name="pHeaderContentPair">KeyValuePair; KEY(Header), VALUE(Romveable); Dieses KeyValuePair repräsentiert ein Kassenbon, mit Header und Content (Positionen im Bon).</param>
        /// <param name="pReportMode">Der EinGABE_TAG des Berichts.</param>
        /// <param name="pI">Die ANZAHL_WIEDERHOLUNGEN des Berichts.</param>
        public static PluMaintananceReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pReportMode, int pI)
        {
            // Both lists are created up front so callers receive empty lists rather than null when
            // no lines match.
            PluMaintananceReport retVal = new PluMaintananceReport
            {
                ReportMode = pReportMode,
                ReportInterval = pI,
                DeletedPlus = new List<MaintenanceDeletedPlu>(),
                StockPlus = new List<MaintananceStockPluDTO>()
            };

            // pHeaderContentPair.Value must be non-null, because it is enumerated without a check.
            foreach (var data in pHeaderContentPair.Value)
            {
                // Null records, unclassified records, records that are not measures and
                // single-field measures all fall through without effect.
                if (
                     data != null
                     && data.Classification != null
                     && data.Classification.ContentType == P2ContentType.GenericReportMeasure
                     && data.Content.Count != 1
                   )
                {
                    if (data.Content.Count == 2)
                    {
                        // The number is at index 0 and the name at index 1. For example, fields
                        // 1001 and "Cola" give PluNumber 1001 and PluName "Cola".
                        MaintenanceDeletedPlu mdPlu = new MaintenanceDeletedPlu
                        {
                            PluName = data.Content.GetContentAsString(1),
                            PluNumber = data.Content.GetContentAsLong(0)
                        };
                        retVal.DeletedPlus.Add(mdPlu);
                    }
                    else
                    {
                        // Stock
                        throw new NotImplementedException();
                    }
                }
            }

            return retVal;
        }
    }
}
