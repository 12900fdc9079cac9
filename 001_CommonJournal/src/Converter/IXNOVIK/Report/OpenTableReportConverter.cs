/*
 * Reads an open-table report out of a receipt's content records. Two-field measure lines whose
 * label contains "total" set the grand total across all tables. Three-field lines each add one
 * table, with its ID, owning clerk and balance. A null content list gives a report with an empty
 * table list and only the mode and interval set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.OpenTableReport;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.Converter.IXNOVIK.Report
{
    /// <summary>
    /// Konverterklasse für GeöffneteTische die im IXNOVIK vorliegen.
    /// </summary>
    public static class OpenTableReportConverter
    {
        /// <summary>
        /// Konvertiert ein konkretes IXNOVIK-Objekt in einen OpenTableReport.
        /// </summary>
        /// <param name="pHeaderContentPair">KeyValuePair; KEY(Header), VALUE(Romveable); Dieses KeyValuePair repräsentiert ein Kassenbon, mit Header und Content (Positionen im Bon).</param>
        /// <param name="pReportMode">Der EinGABE_TAG des Berichts.</param>
        /// <param name="pI">Die ANZAHL_WIEDERHOLUNGEN des Berichts.</param>
        /// <returns>A concrete Representation of a OpenTableReport.</returns>
        public static OpenTableReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pReportMode, int pI)
        {
            // Tables is created up front so the returned report never carries a null list, even
            // when there is no content.
            OpenTableReport retVal = new OpenTableReport
            {
                Tables = new TableInformationList(),
                ReportMode = pReportMode,
                ReportInterval = pI
            };

            // A missing content list is not an error here; the empty report is returned as is.
            if (pHeaderContentPair.Value != null)
            {
                foreach (P1P2BasedRecord data in pHeaderContentPair.Value)
                {
                    // Incomplete records are skipped so that one bad line does not stop the rest
                    // from being read.
                    if (data == null
                        || data.Classification == null
                        || data.Content == null
                        )
                        continue;

                    RecordClassification rc = data.Classification;
                    switch (rc.ContentType)
                    {
                        // Only measure records carry table data, and their field count decides
                        // what they mean.
                        case P2ContentType.GenericReportMeasure:

                            {
                                // Two fields mean label plus amount: index 0 is the text and index
                                // 1 is the decimal value.
                                if (data.Content.Count == 2)
                                {
                                    string GesamtzeileBezeichnung = data.Content.GetContentAsString(0);

                                    if (!string.IsNullOrEmpty(GesamtzeileBezeichnung))
                                    {
                                        // Lowercasing and removing '~' lets decorated labels
                                        // match; for example "~TOTAL~" becomes "total". Any later
                                        // matching line overwrites the earlier total.
                                        var lowerCaseGzB = GesamtzeileBezeichnung.ToLower().Replace("~", "");
                                        if (lowerCaseGzB.Contains("total"))
                                        {
                                            retVal.Tables.TotalAllTables = data.Content.GetContentAsDecimal(1);
                                        }
                                    }
                                }
                                else if (data.Content.Count == 3)
                                {
                                    // Three fields mean table ID, clerk ID and balance. For
                                    // example, fields 12, 3 and 45.50 give table 12 owned by clerk
                                    // 3 with a balance of 45.50. The Clerk object carries only its
                                    // ID.
                                    TableInformation ti = new TableInformation
                                    {
                                        TableID = data.Content.GetContentAsLong(0),
                                        TableOwner = new Clerk
                                        {
                                            ClerkID = data.Content.GetContentAsLong(1)
                                        },
                                        BalanceAsSum = data.Content.GetContentAsDecimal(2),
                                    };
                                    retVal.Tables.Add(ti);
                                }
                            }

                            break;

                        // Records that are not measures add nothing to the report.
                        default:
                            break;
                    }
                }
            }

            return retVal;
        }
    }
}
