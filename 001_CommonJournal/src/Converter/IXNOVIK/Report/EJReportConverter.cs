/*
 * Maps a record's P1 content type to a concrete electronic-journal report object and stamps it
 * with the report mode and interval passed in by the caller. The concrete class is chosen by
 * pRecordType alone, and each X1 or Z1 variant maps to the same class as its base kind. The other
 * arguments are only copied onto the new object after the switch.
 */
using System;
using System.Collections.Generic;

using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.EJReport;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.Converter.IXNOVIK.Report
{
    /// <summary>
    /// Stateless and static, so every call builds and returns a fresh report object.
    /// </summary>
    public static class EjReportConverter
    {
        /// <summary>
        /// Gibt ein ElectronicJournalReport zurück.
        /// </summary>
        /// <param name="pHeaderContentPair">KeyValuePair; KEY(Header), VALUE(Romveable); Dieses KeyValuePair repräsentiert ein Kassenbon, mit Header und Content (Positionen im Bon).</param>
        /// <param name="pReportMode">Der EinGABE_TAG des Berichts.</param>
        /// <param name="pI">Die ANZAHL_WIEDERHOLUNGEN des Berichts.</param>
        /// <param name="pRecordType">The type of the record. </param>
        /// <returns>A concrete Representation of a ElectronicJournalReport.</returns>
        public static AElectronicJournalReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pReportMode, int pI, P1ContentType pRecordType)
        {
            // Every non-throwing case assigns this before use, so the object is never null after
            // the switch.
            AElectronicJournalReport retVal;

            switch (pRecordType)
            {
                // FullEJReportX1 and FullEJReportZ1 both produce a FullElectronicJournalReport;
                // this method does not record which of the two the record was.
                case P1ContentType.FullEJReportX1:
                    retVal = new FullElectronicJournalReport();
                    break;

                case P1ContentType.FullEJReportZ1:
                    retVal = new FullElectronicJournalReport();
                    break;

                case P1ContentType.DailyEJReport:
                    retVal = new DailyElectronicJournalReport();
                    break;

                // DailyEJReport and DailyEJReportZ1 share the DailyElectronicJournalReport class.
                case P1ContentType.DailyEJReportZ1:
                    retVal = new DailyElectronicJournalReport();
                    break;

                case P1ContentType.LatestEJREport:
                    retVal = new LatestElectronicJournalReport();
                    break;

                case P1ContentType.OldestEJReport:
                    retVal = new OldestElektronicJournal();
                    break;

                // LatestEJREport and LatestEJReportZ1 share the LatestElectronicJournalReport
                // class.
                case P1ContentType.LatestEJReportZ1:
                    retVal = new LatestElectronicJournalReport();
                    break;

                // Any other content type throws ArgumentOutOfRangeException without a message, so
                // callers must route only these seven types here.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Set after the switch so that every concrete class receives the mode and interval in
            // the same way.
            retVal.ReportMode = pReportMode;
            retVal.ReportInterval = pI;

            return retVal;
        }
    }
}
